/*
 * Drives the print setup panel by showing a PrintSetupParameter in dropdowns, string editors and a
 * per-crane list, and by reading user edits back into that same parameter. OnEnable wires every
 * listener and asks for the current settings. Each PrintSetupCommand.OnSettingsChanged delivery
 * lands in UpdateMenu, which overwrites the fields. An edit to any field calls
 * SendUpdatesAtEndOfFrame, and GetUpdatedParameter copies every field back into the cached
 * parameter and returns it. The layout choice also swaps a preview image fetched from the remote
 * host, and the print buttons open either another in-app menu or a print page URL. OnDisable
 * removes each event subscription that OnEnable made.
 */
using System.Linq;
using Battlehub.RTEditor;
using UnityEngine;

using Nova;
using UnityEngine.Events;
using NovaSamples.UIControls;
using static BackendUIModel;

// Manages the settings for the print setup parameter class requests to copy from 3D LoadPlan
namespace NovaEditors
{
    /// <summary>
    /// The editors below are shared by UpdateMenu (parameter to UI) and GetUpdatedParameter (UI to
    /// parameter). A new field therefore needs a line in both, plus a matching pair in
    /// SetupInputFieldListeners and RemoveInputFieldListeners.
    /// </summary>
    public class _3DLPPrintPanelManager : NetworkedPanelManager
    {
        /// <summary>
        /// Only the object's name is used here: OnLayoutChanged passes it to
        /// WebCallsUtil.AddTexture together with the preview URL.
        /// </summary>
        [SerializeField] private GameObject printPreviewImage;
        /// <summary>
        /// Filled in OnEnable with inactive children included, so fields in hidden sections are
        /// reached by HideFieldVisuals too. It stays null until the first OnEnable.
        /// </summary>
        private TextField[] textFields;
        private global::PrintSetupParameter panelParameter;
        /// <summary>
        /// Creates an empty parameter on first access, so GetUpdatedParameter has an object to
        /// write into even before the first settings reach UpdateMenu.
        /// </summary>
        private global::PrintSetupParameter PanelParameter
        {
            get { return panelParameter ?? (panelParameter = new global::PrintSetupParameter()); }
            set { panelParameter = value; }
        }

        public enum LayoutEnums {OneImage, TwoImageHorizontal, TwoImagesVertical, ThreeImage, FourImages};
        public enum OrientationEnums {Portrait, Landscape};
        /// <summary>
        /// Values after an explicit one keep counting from it, so Medium is 0, High 1, Highest 2
        /// and Low 3, which is not declaration order.
        /// </summary>
        public enum ResolutionEnums {Low = 3, Medium = 0, High, Highest};

        [Header("Menu Sub Sections")]
        [SerializeField] private Transform OptionsSection;
        [SerializeField] private Transform MorePrintoutsSection;
        [SerializeField] private Transform ButtonSample;
        [SerializeField] private Transform RiggingDescriptionSection;
        [SerializeField] private Transform NotesSection;

        [Header("Options")]
        [SerializeField] private DropDownEditor Layout;
        [SerializeField] private DropDownEditor Orientation;
        [SerializeField] private DropDownEditor Resolution;
        [SerializeField] private ListView CraneInfo;

        [Header("Rigging Description")]
        [SerializeField] private StringEditor Title;
        [SerializeField] private StringEditor Project;
        [SerializeField] private StringEditor Customer;
        [SerializeField] private StringEditor Description;
        [SerializeField] private StringEditor DrawnBy;
        [SerializeField] private StringEditor Date;
        [SerializeField] private StringEditor Notes;

        [Header("Notes")]
        [SerializeField] private StringEditor Equipment;
        [SerializeField] private StringEditor Configuration;

        [Header("Buttons")] 
        [SerializeField] private NovaSamples.UIControls.Button resetButton;
        [SerializeField] private NovaSamples.UIControls.Button nextButton;
        [SerializeField] private NovaSamples.UIControls.Button closeButton;

        [Header("Print Buttons")] 
        [SerializeField] private NovaSamples.UIControls.Button criticalLiftWorksheetButton;
        [SerializeField] private NovaSamples.UIControls.Button loadChartButton;
        [SerializeField] private NovaSamples.UIControls.Button riggingListButton;
        [SerializeField] private NovaSamples.UIControls.Button craneLoadsButton;
        [SerializeField] private NovaSamples.UIControls.Button craneMatsButton;
        
        
        /// <summary>
        /// Registered in Awake, which Unity runs once per object, so disabling and re-enabling the
        /// panel does not register the binder again.
        /// </summary>
        void Awake()
        {
            // Add databinder to the list view to populate crane information
            CraneInfo.AddDataBinder<PrintOptionsModel, PrintCraneInfoVisuals>(PopulateCraneInfo);
        }

        void OnEnable()
        {
            // Get all texfields on preload
            textFields = GetComponentsInChildren<TextField>(true);
            
            // CommLineOut.PostToServerComplete event used on immediate request for server update
            CommLineOut.PostToServerComplete += RequestServerUpdate;
            
            // Subscribed after textFields is filled, because UpdateMenu ends by walking that
            // array. It is also subscribed before RequestServerUpdate below, so settings delivered
            // through this event find UpdateMenu attached.
            PrintSetupCommand.OnSettingsChanged += UpdateMenu;

            // Add event to be sent data
            SetupInputFieldListeners();

            // Called directly here as well as from the two events, so the panel asks again every
            // time it is enabled.
            RequestServerUpdate();

            // Drop down button fields setters
            Layout.SetOptions<LayoutEnums>(true);
            Orientation.SetOptions<OrientationEnums>(true);
            Resolution.SetOptions<ResolutionEnums>(true);
            
            // Listeners for bottom buttons 
            nextButton.Clicked += SendThenMoveToNext;
            closeButton.Clicked += CloseMenu;
            
            // Listeners for print buttons
            criticalLiftWorksheetButton.Clicked += LaunchCriticalLiftWorksheet;
            loadChartButton.Clicked += LaunchLoadChart;
            riggingListButton.Clicked += LaunchRiggingList;
            craneLoadsButton.Clicked += LaunchCraneLoads;
            craneMatsButton.Clicked += LaunchCraneMats;
            
            // Handle request for server update on hide/show of network panel
            TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;
        }

        /// <summary>
        /// Unity also runs this when CloseMenu destroys the object, so handlers on the events
        /// reached through type names do not outlive the panel.
        /// </summary>
        void OnDisable()
        {
            PrintSetupCommand.OnSettingsChanged -= UpdateMenu;
            
            RemoveInputFieldListeners();
            
            CommLineOut.PostToServerComplete -= RequestServerUpdate;
            
            // Remove listeners for bottom buttons
            nextButton.Clicked -= SendThenMoveToNext;
            closeButton.Clicked -= CloseMenu;
            
            // Remove listeners for print buttons
            criticalLiftWorksheetButton.Clicked -= LaunchCriticalLiftWorksheet;
            loadChartButton.Clicked -= LaunchLoadChart;
            riggingListButton.Clicked -= LaunchRiggingList;
            craneLoadsButton.Clicked -= LaunchCraneLoads;
            craneMatsButton.Clicked -= LaunchCraneMats;
            
            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
        }

        // Easily add and remove listeners to fields to request updates
        public override void SetupInputFieldListeners()
        {
            // Listeners attached to anything that can be changed on the panel
            Layout.OnValueChanged += OnLayoutChanged;
            Orientation.ValueChanged += SendUpdatesAtEndOfFrame;
            Resolution.ValueChanged += SendUpdatesAtEndOfFrame;
            Title.ValueChanged += SendUpdatesAtEndOfFrame;
            Project.ValueChanged += SendUpdatesAtEndOfFrame;
            Customer.ValueChanged += SendUpdatesAtEndOfFrame;
            Description.ValueChanged += SendUpdatesAtEndOfFrame;
            DrawnBy.ValueChanged += SendUpdatesAtEndOfFrame;
            Date.ValueChanged += SendUpdatesAtEndOfFrame;
            Notes.ValueChanged += SendUpdatesAtEndOfFrame;
            Equipment.ValueChanged += SendUpdatesAtEndOfFrame;
            Configuration.ValueChanged += SendUpdatesAtEndOfFrame;
        }

        // Remove listeners linked in SetupInputFieldListeners
        public void RemoveInputFieldListeners()
        {
            Layout.OnValueChanged -= OnLayoutChanged;
            Orientation.ValueChanged -= SendUpdatesAtEndOfFrame;
            Resolution.ValueChanged -= SendUpdatesAtEndOfFrame;
            Title.ValueChanged -= SendUpdatesAtEndOfFrame;
            Project.ValueChanged -= SendUpdatesAtEndOfFrame;
            Customer.ValueChanged -= SendUpdatesAtEndOfFrame;
            Description.ValueChanged -= SendUpdatesAtEndOfFrame;
            DrawnBy.ValueChanged -= SendUpdatesAtEndOfFrame;
            Date.ValueChanged -= SendUpdatesAtEndOfFrame;
            Notes.ValueChanged -= SendUpdatesAtEndOfFrame;
            Equipment.ValueChanged -= SendUpdatesAtEndOfFrame;
            Configuration.ValueChanged -= SendUpdatesAtEndOfFrame;
        }

        // Used to populate the panel menu
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            // The explicit cast throws InvalidCastException for any other parameter type. The
            // cache is replaced rather than copied into, so later edits write into the object
            // passed in.
            PanelParameter = (global::PrintSetupParameter)_abstractParameter;

            // Update print preview bitmap if layout changes
            if (Layout.GetValue().Item1 != PanelParameter.layout)
            {
                // The comparison has to come before Layout.SetValue below, since afterwards the
                // dropdown already matches and the preview would never refresh. Example: the
                // dropdown is at 0 and the parameter says 2, so the Layout_2V preview is
                // requested.
                OnLayoutChanged(PanelParameter.layout);
            }
            
            // The dropdown setters here take no flag. The string editors below pass false, so
            // filling them does not raise ValueChanged and send the values straight back.
            Layout.SetValue(PanelParameter.layout);
            Orientation.SetValue(PanelParameter.orientation);
            Resolution.SetValue(PanelParameter.resolution);

            Title.SetValue(PanelParameter.title, false);
            Project.SetValue(PanelParameter.project, false);
            Customer.SetValue(PanelParameter.customer, false);
            Description.SetValue(PanelParameter.projectDescription, false);
            DrawnBy.SetValue(PanelParameter.drawnBy, false);
            Date.SetValue(PanelParameter.dateText, false);
            Notes.SetValue(PanelParameter.notes, false);
            
            Equipment.SetValue(PanelParameter.equipmentText, false);
            Configuration.SetValue(PanelParameter.configurationNotes, false);
            
            // Rebinding the list makes PopulateCraneInfo run for the rows as they bind, pointing
            // their toggles at this parameter's cranePrintInfo entries.
            CraneInfo.SetDataSource(PanelParameter.cranePrintInfo);
            
            HideFieldVisuals();
        }

        /// <summary>
        /// The crane toggles only set flags on PanelParameter and never call
        /// SendUpdatesAtEndOfFrame. Their changes leave with the next update sent from this panel,
        /// since GetUpdatedParameter returns the same object.
        /// </summary>
        void PopulateCraneInfo(Nova.Data.OnBind<PrintOptionsModel> evt, PrintCraneInfoVisuals target, int index)
        {
            // index is zero-based, so the first row reads "Crane #1".
            target.headerLabel.Text = $"Crane #{index + 1}";
            // Nova list rows are reused for other items. Without clearing first, a reused row
            // would keep a lambda with an older index, and one click would write to two crane
            // entries.
            target.showCraneInfo.RemoveAllListeners();
            // The state is set without raising OnToggled, so binding a row does not write back
            // into the parameter.
            target.showCraneInfo.UpdateWithOutNotification(evt.UserData.showCraneInformation);
            target.showCraneInfo.OnToggled.AddListener(value =>
            {
                // PanelParameter is read when the toggle fires, not at bind time, so a click goes
                // to whichever parameter UpdateMenu last stored.
                PanelParameter.cranePrintInfo[index].showCraneInformation = value;
            });
            
            target.showLoadInfo.RemoveAllListeners();
            target.showLoadInfo.UpdateWithOutNotification(evt.UserData.showLoadInformation);
            target.showLoadInfo.OnToggled.AddListener(value =>
            {
                PanelParameter.cranePrintInfo[index].showLoadInformation = value;
            });
            
            target.showRiggingDetails.RemoveAllListeners();
            target.showRiggingDetails.UpdateWithOutNotification(evt.UserData.showRiggingDetails);
            target.showRiggingDetails.OnToggled.AddListener(value =>
            {
                PanelParameter.cranePrintInfo[index].showRiggingDetails = value;
            });
            
            target.showSlingTension.RemoveAllListeners();
            target.showSlingTension.UpdateWithOutNotification(evt.UserData.showSlingTension);
            target.showSlingTension.OnToggled.AddListener(value =>
            {
                PanelParameter.cranePrintInfo[index].showSlingTension = value;
            });
        }

        // Specify the URI of the print setup panel
        public override string GetURI()
        {
            return URILibrary.PrintSetup();
        }

        // Specify the command name of the print setup panel
        public override string GetCommandName()
        {
            // nameof yields the literal "PrintSetupCommand", and it stays in step if that class is
            // renamed.
            return nameof(PrintSetupCommand);
        }

        // Update the parameter reference and return to be sent
        public override AbstractParameter GetUpdatedParameter()
        {
            // Item1 is the int half of the dropdown's (int, string) value, the same number that
            // GetPrintPreviewPath treats as a layout index.
            PanelParameter.layout = Layout.GetValue().Item1;
            PanelParameter.orientation = Orientation.GetValue().Item1;
            PanelParameter.resolution = Resolution.GetValue().Item1;
            PanelParameter.title = Title.GetValue();
            PanelParameter.project = Project.GetValue();
            PanelParameter.customer = Customer.GetValue();
            PanelParameter.projectDescription = Description.GetValue();
            PanelParameter.drawnBy = DrawnBy.GetValue();
            PanelParameter.dateText = Date.GetValue();
            PanelParameter.notes = Notes.GetValue();
            PanelParameter.equipmentText = Equipment.GetValue();
            PanelParameter.configurationNotes = Configuration.GetValue();
            
            // Returns the cached object itself, so the cranePrintInfo flags set by the list
            // toggles travel with these field values.
            return PanelParameter;
        }

        void HideFieldVisuals()
        {
            // Depends on OnEnable having filled textFields; a foreach over a null array throws
            // NullReferenceException.
            foreach (var field in textFields)
            {
                field.HideAllVisuals();
            }
        }

        // Bit of a hack to allow for listener for either change index or change string
        // Automatically assigns preview image if index changes
        void OnLayoutChanged((int,string) value)
        {
            OnLayoutChanged(value.Item1);
        }

        /// <summary>
        /// Reached from the dropdown through the tuple overload, and from UpdateMenu when the
        /// incoming layout differs from the dropdown.
        /// </summary>
        void OnLayoutChanged(int index)
        {
            var path = GetPrintPreviewPath(index);
            WebCallsUtil.AddTexture(printPreviewImage.name, path);
        }

        /// <summary>
        /// Builds remote host + "/Images/Print/Layout_" + id + ".png". Example: TwoImageHorizontal
        /// (1) gives Layout_2H.png, while ThreeImage (3) and FourImages (4) reach the else branch
        /// and give Layout_3.png and Layout_4.png.
        /// </summary>
        string GetPrintPreviewPath(int index)
        {
            string imageID;
            
            if (index == (int) LayoutEnums.OneImage)
            {
                imageID = "1";
            }
            else if (index == (int) LayoutEnums.TwoImageHorizontal)
            {
                imageID = "2H";
            }
            else if (index == (int) LayoutEnums.TwoImagesVertical)
            {
                imageID = "2V";
            }
            else
            {
                // Any other index, including one outside LayoutEnums, becomes its decimal text, so
                // it still yields a URL instead of an error.
                imageID = index.ToString();
            }

            return URILibrary.GetRemoteHost() + "/Images/Print/Layout_" + imageID + ".png";
        }

        public void LaunchCriticalLiftWorksheet()
        {
            // Opens another in-app menu. The four print buttons below instead pass a print page
            // URL to Application.OpenURL.
            GlobalSettings.MenuData.CriticalLiftWorksheet.LoadMenu();
        }

        public void LaunchLoadChart()
        {
            Application.OpenURL(URILibrary.OpenLoadChartPrintPage());
        }

        public void LaunchRiggingList()
        {
            Application.OpenURL(URILibrary.OpenRiggingListPrintPage());
        }

        public void LaunchCraneLoads()
        {
            Application.OpenURL(URILibrary.OpenCraneLoadsPrintPage());
        }

        public void LaunchCraneMats()
        {
            Application.OpenURL(URILibrary.OpenCraneMatPrintPage());
        }

        void CloseMenu()
        {
            IXTELIXSceneManager.Instance.LPMenuDialogNova.CloseFullScreenMenu();
            // Destroy takes effect at the end of the frame, and Unity calls OnDisable before the
            // object goes, which unsubscribes every handler.
            Destroy(gameObject);
        }
    }
}
