/*
 * Drives the first Quick Lift setup page by showing a QuickLiftSetupPg1Parameter in number editors
 * and reading edits back, with the load type chosen through a row of shape buttons. OnEnable
 * subscribes UpdateMenu to QuickLiftSetupPg1Command.OnSettingsChanged and requests the current
 * settings. UpdateMenu writes the values without raising change events, shows only the dimension
 * editors the parameter marks visible, and picks a matching dimension picture. A shape button
 * posts its choice through SetLoadType with its own parameter, separate from GetUpdatedParameter,
 * which copies every editor back into the cached parameter. UpdateMenu enables Next and the field
 * section only when loadShape is zero or more.
 */
using Battlehub.RTEditor;
using NovaSamples.UIControls;
using UnityEngine;
using Nova;

// Manages the settings for the Quick Lift system
namespace NovaEditors
{
    /// <summary>
    /// Each number editor appears in SetupInputFieldListeners, RemoveInputFieldListeners,
    /// UpdateMenu and GetUpdatedParameter, so a new field needs an entry in all four.
    /// </summary>
    public class _3DLPQLSPg1Manager : NetworkedPanelManager
    {
        // Define global variables
        private QuickLiftSetupPg1Parameter panelParameter;
        private QuickLiftSetupPg1Parameter PanelParameter
        {
            get
            {
                // Created on first use so that GetUpdatedParameter has an object to fill even
                // before any settings arrive.
                if (panelParameter == null)
                {
                    panelParameter = new QuickLiftSetupPg1Parameter();
                }

                return panelParameter;
            }
            set { panelParameter = value; }
        }

        [Header("Menu Sub Sections")]
        // Menu Sub Sections
        [SerializeField] private Transform CreateLoadButtons;
        [SerializeField] private Transform MenuFieldsSection;
        [SerializeField] private Transform BackNextContainer;

        [Header("Load Dimensions Sub")]
        // Script assigned inputs to menu panel
        // Load Dimensions
        [SerializeField] private NumberEditor LoadDimLengthEditor;
        [SerializeField] private NumberEditor LoadDimWidthEditor;
        [SerializeField] private NumberEditor LoadDimHeightEditor;
        [SerializeField] private NumberEditor LoadDimDiameterEditor;
        [SerializeField] private NumberEditor LoadDimSizeEditor;
        [SerializeField] private UIBlock2D DimensionImage;

        [Header("Other Load Bits")]
        // Other Bits
        [SerializeField] private NumberEditor LoadWeightEditor;
        [SerializeField] private NumberEditor LoadHeightEditor;
        [SerializeField] private NumberEditor LiftRadiusEditor;
        [SerializeField] private NumberEditor PartsOfLineEditor;

        [Header("Menu Buttons")]
        // Create Load Buttons
        // LoadType
        [SerializeField] private Button _3DModel;
        [SerializeField] private Button CreateLoadBox;
        [SerializeField] private Button ZCylinder;
        [SerializeField] private Button CreateLoadCylinder;
        [SerializeField] private Button Sphere;
        [SerializeField] private Button Building;
        [SerializeField] private Button Beam;
        [SerializeField] private Button Lattice;
        [SerializeField] private Button Panel;

        // Back & Next Buttons for Pg 2
        [SerializeField] private Button NextButton;
        [SerializeField] private Button PrevButton;

        void OnEnable()
        {
            // CommLineOut.PostToServerComplete event used on immediate request for server update
            CommLineOut.PostToServerComplete += RequestServerUpdate;
            
            // Subscribed before RequestServerUpdate below, so settings that come back through this
            // event find UpdateMenu attached.
            QuickLiftSetupPg1Command.OnSettingsChanged += UpdateMenu;

            // Add event to be sent data
            SetupInputFieldListeners();

            RequestServerUpdate();
            
            // Menu Buttons
            // Makes call to server of LoadType
            _3DModel.Clicked += delegate { SetLoadType((int) LoadPlanSettings.LoadTypes._3DModel); };
            // Each button gets an anonymous delegate that casts its LoadTypes member to int. These
            // delegates cannot be removed with -=, which is why OnDisable clears the buttons with
            // RemoveAllClickListeners.
            CreateLoadBox.Clicked += delegate { SetLoadType((int) LoadPlanSettings.LoadTypes.CreateBox); };
            ZCylinder.Clicked += delegate { SetLoadType((int) LoadPlanSettings.LoadTypes.ZCylinder); };
            CreateLoadCylinder.Clicked += delegate { SetLoadType((int) LoadPlanSettings.LoadTypes.CreateCylinder); };
            Sphere.Clicked += delegate { SetLoadType((int) LoadPlanSettings.LoadTypes.Sphere); };
            // This is actually a  3D model and is here to circle back
            Building.Clicked += delegate { SetLoadType((int) LoadPlanSettings.LoadTypes._3DModel); };
            Beam.Clicked += delegate { SetLoadType((int) LoadPlanSettings.LoadTypes.Beam); };
            Lattice.Clicked += delegate { SetLoadType((int) LoadPlanSettings.LoadTypes.Lattice); };
            Panel.Clicked += delegate { SetLoadType((int) LoadPlanSettings.LoadTypes.Panel); };

            // These are method groups of the inherited NextPanel and PreviousPanel. Next stays
            // non-interactable until UpdateMenu or SetLoadType sees a shape of zero or more.
            NextButton.Clicked += NextPanel.LoadMenu;
            PrevButton.Clicked += PreviousPanel.LoadMenu;
        }

        void OnDisable()
        {
            CommLineOut.PostToServerComplete -= RequestServerUpdate;
            
            QuickLiftSetupPg1Command.OnSettingsChanged -= UpdateMenu;

            RemoveInputFieldListeners();

            // RemoveAllClickListeners drops every listener on these buttons, including any that
            // other code added, not only the ones from OnEnable.
            _3DModel.RemoveAllClickListeners();
            CreateLoadBox.RemoveAllClickListeners();
            ZCylinder.RemoveAllClickListeners();
            CreateLoadCylinder.RemoveAllClickListeners();
            Sphere.RemoveAllClickListeners();
            Building.RemoveAllClickListeners();
            Beam.RemoveAllClickListeners();
            Lattice.RemoveAllClickListeners();
            Panel.RemoveAllClickListeners();

            NextButton.RemoveAllClickListeners();
            PrevButton.RemoveAllClickListeners();
        }

        // Easily add and remove listeners to all fields that require input change notifications
        public override void SetupInputFieldListeners()
        {
            // Listeners attached to anything that can be changed on the panel
            LoadDimLengthEditor.ValueChanged += SendUpdatesAtEndOfFrame;
            LoadDimWidthEditor.ValueChanged += SendUpdatesAtEndOfFrame;
            LoadDimHeightEditor.ValueChanged += SendUpdatesAtEndOfFrame;
            LoadDimDiameterEditor.ValueChanged += SendUpdatesAtEndOfFrame;
            LoadDimSizeEditor.ValueChanged += SendUpdatesAtEndOfFrame;
            LoadWeightEditor.ValueChanged += SendUpdatesAtEndOfFrame;
            LoadHeightEditor.ValueChanged += SendUpdatesAtEndOfFrame;
            LiftRadiusEditor.ValueChanged += SendUpdatesAtEndOfFrame;
            PartsOfLineEditor.ValueChanged += SendUpdatesAtEndOfFrame;
        }

        // Remove listeners added in SetupInputFieldListeners
        void RemoveInputFieldListeners()
        {
            LoadDimLengthEditor.ValueChanged -= SendUpdatesAtEndOfFrame;
            LoadDimWidthEditor.ValueChanged -= SendUpdatesAtEndOfFrame;
            LoadDimHeightEditor.ValueChanged -= SendUpdatesAtEndOfFrame;
            LoadDimDiameterEditor.ValueChanged -= SendUpdatesAtEndOfFrame;
            LoadDimSizeEditor.ValueChanged -= SendUpdatesAtEndOfFrame;
            LoadWeightEditor.ValueChanged -= SendUpdatesAtEndOfFrame;
            LoadHeightEditor.ValueChanged -= SendUpdatesAtEndOfFrame;
            LiftRadiusEditor.ValueChanged -= SendUpdatesAtEndOfFrame;
            PartsOfLineEditor.ValueChanged -= SendUpdatesAtEndOfFrame;
        }

        // Used to populate the panel menu
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            // The explicit cast throws InvalidCastException for any other parameter type. The
            // cache is replaced by the object passed in.
            PanelParameter = (QuickLiftSetupPg1Parameter) _abstractParameter;

            // Do not let user go onto 2nd page without selecting LoadType
            NextButton.Interactable = PanelParameter.loadShape >= 0;

            // Hide the text fields of the second page before LoadType is set
            MenuFieldsSection.gameObject.SetActive(PanelParameter.loadShape >= 0);

            // METHOD FOR UPDATING UI FIELDS WITHOUT TRIGGERING INPUT FIELD CHANGED EVENTS
            LoadWeightEditor.SetValue(PanelParameter.loadWeight, false);
            // Weight, load height and lift radius are always shown. Only the five dimension
            // editors below depend on the parameter's visible flags.
            LoadHeightEditor.SetValue(PanelParameter.loadHeight, false);
            LiftRadiusEditor.SetValue(PanelParameter.liftRadius, false);

            // Keep the dimension inputs visible only where the load shape uses them
            LoadDimHeightEditor.gameObject.SetActive(PanelParameter.height.visible);
            LoadDimWidthEditor.gameObject.SetActive(PanelParameter.width.visible);
            LoadDimLengthEditor.gameObject.SetActive(PanelParameter.length.visible);
            LoadDimDiameterEditor.gameObject.SetActive(PanelParameter.diameter.visible);
            LoadDimSizeEditor.gameObject.SetActive(PanelParameter.size.visible);
            
            // Values are written even to hidden editors, so those editors still hold the incoming
            // values when GetUpdatedParameter reads them back.
            LoadDimHeightEditor.SetValue(PanelParameter.height.value, false);
            LoadDimWidthEditor.SetValue(PanelParameter.width.value, false);
            LoadDimLengthEditor.SetValue(PanelParameter.length.value, false);
            // Only the diameter passes through ExtensionMethods.Trim on its way in.
            // GetUpdatedParameter stores the editor's value back without it.
            LoadDimDiameterEditor.SetValue(ExtensionMethods.Trim(PanelParameter.diameter.value), false);
            LoadDimSizeEditor.SetValue(PanelParameter.size.value, false);

            PartsOfLineEditor.SetValue(PanelParameter.partsOfLine, false);

            // Runs on every update, so the picture follows loadShape. A negative shape, before any
            // selection, gets the box picture from the default branch.
            LoadDimensionImage(PanelParameter.loadShape);
        }
        
        // Specify the URI of the Quick Lift page 1 panel
        public override string GetURI()
        {
            return URILibrary.QuickLiftSetupPg1();
        }

        // Specify the command name of the Quick Lift page 1 panel
        public override string GetCommandName()
        {
            return nameof(QuickLiftSetupPg1Command);
        }

        // Update the parameter reference and return to be sent
        public override AbstractParameter GetUpdatedParameter()
        {
            // Setting values from inputs
            PanelParameter.loadHeight = LoadHeightEditor.GetValue();
            PanelParameter.loadWeight = LoadWeightEditor.GetValue();
            PanelParameter.liftRadius = LiftRadiusEditor.GetValue();

            PanelParameter.height.value = LoadDimHeightEditor.GetValue();
            PanelParameter.width.value = LoadDimWidthEditor.GetValue();
            PanelParameter.length.value = LoadDimLengthEditor.GetValue();
            PanelParameter.diameter.value = LoadDimDiameterEditor.GetValue();
            PanelParameter.size.value = LoadDimSizeEditor.GetValue();

            // partsOfLine is read with GetIntValue while the other fields use GetValue, so the
            // stored count is a whole number.
            PanelParameter.partsOfLine = PartsOfLineEditor.GetIntValue();

            // Returns the cached object itself, with the visible flags of each dimension left as
            // UpdateMenu received them.
            return PanelParameter;
        }

        void LoadDimensionImage(int shape)
        {
            // Only box, cylinder and sphere have their own pictures. Example: ZCylinder, Beam or a
            // negative shape all reach default and show the box picture. Resources.Load finds each
            // sprite by its path under a Resources folder, without a file extension.
            switch (shape)
            {
                case ((int) LoadPlanSettings.LoadTypes.CreateBox):
                    DimensionImage.SetImage(
                        Resources.Load<Sprite>("Rigging/Website Graphics/Load_Box_Dimensions"));
                    break;

                case ((int) LoadPlanSettings.LoadTypes.CreateCylinder):
                    DimensionImage.SetImage(
                        Resources.Load<Sprite>("Rigging/Website Graphics/Load_Cyl_Dimensions"));
                    break;

                case ((int) LoadPlanSettings.LoadTypes.Sphere):
                    DimensionImage.SetImage(
                        Resources.Load<Sprite>("Rigging/Website Graphics/Load_Sphere_Dimensions"));
                    break;
                default:
                    DimensionImage.SetImage(
                        Resources.Load<Sprite>("Rigging/Website Graphics/Load_Box_Dimensions"));
                    break;
            }
        }

        // Send LoadType data
        public void SetLoadType(int shape)
        {
            // The load type goes to its own URI in a separate LoadTypeParameter rather than
            // through GetUpdatedParameter, with SendServerUpdates passed as the completion
            // callback.
            LoadTypeParameter loadTypeParam = new LoadTypeParameter(shape);
            CommLineOut.Instance.PostMenuToServer(URILibrary.SetLoadType(), loadTypeParam, SendServerUpdates);
            // Next is enabled right away, without waiting for a reply. The field section only
            // appears once UpdateMenu receives a loadShape of zero or more.
            NextButton.Interactable = shape >= 0;
        }
    }
}
