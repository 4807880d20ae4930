/*
 * Runs the first page of a quick lift setup form. It binds nine editors to this class's
 * properties: load weight, load height, lift radius, five load dimensions and parts of line. When
 * the server pushes a QuickLiftSetupPg1Parameter, UpdateMenu copies it into the properties, shows
 * only the dimension editors the server flags as visible, and picks the dimension sprite. When an
 * edit ends, a listener schedules SendUpdatesAtEndOfFrame, and GetUpdatedParameter writes the
 * values back into the same parameter object for the URI and command name this class supplies.
 * Choosing a load shape goes through SetLoadType, which posts a separate message.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;
using TMPro;
using Battlehub.Utils;

namespace Battlehub.RTEditor
{
    /// <summary>
    /// Panel manager for the first lift setup page, built on the shared NetworkedPanelManager steps
    /// (init, clear, update, send).
    /// </summary>
    public class _3DLPQLSPg1Manager : NetworkedPanelManager
    {
        /// <summary>
        /// Shape codes compared as ints with the server's loadShape. Because none is -1, Custom is
        /// 0, Box 1, Cylinder 2 and Sphere 3; any value of 0 or more counts as a chosen shape.
        /// </summary>
        public enum PossibleShapes
        {
            none = -1,
            Custom,
            Box,
            Cylinder,
            Sphere,
            ConstrBuilding,
            Rope,
            LatticeSection,
            Text,
            Ground,
            ZCylinder,
            Beam, 
            TiltUpPanel
        }

        #region Private Variables

        // Our local copy of parameters avaiable from server.
        private QuickLiftSetupPg1Parameter panelParameter;

        /// <summary>
        /// Next is enabled only once a shape of 0 or more is known, from the server in UpdateMenu
        /// or from a click in SetLoadType.
        /// </summary>
        [SerializeField]
        private Button nextButton;

        [Header("Other Bits")]
        [SerializeField]
        private Image dimensionImage; // changed by flags

        /// <summary>
        /// Each serialized editor is paired with a backing field. The editor is bound to the public
        /// property over that field, not to the field itself, so UpdateMenu and GetUpdatedParameter
        /// read and write the fields, never the editors.
        /// </summary>
        [Header("Editors")]
        [SerializeField]
        private LbsTonsFloatEditor m_LoadWeightEditor;
        private float loadWeightEditor;
        [SerializeField]
        private FeetMetersFloatEditor m_LoadHeightEditor;
        private float loadHeightEditor;
        [SerializeField]
        private FeetMetersFloatEditor m_LiftRadiusEditor;
        private float liftRadiusEditor;
        [SerializeField]
        private FeetMetersFloatEditor m_LoadDimLengthEditor;
        private float loadDimLengthEditor;
        [SerializeField]
        private FeetMetersFloatEditor m_LoadDimWidthEditor;
        private float loadDimWidthEditor;
        [SerializeField]
        private FeetMetersFloatEditor m_LoadDimHeightEditor;
        private float loadDimHeightEditor;
        [SerializeField]
        private FeetMetersFloatEditor m_LoadDimDiameterEditor;
        private float loadDimDiameterEditor;
        [SerializeField]
        private FeetMetersFloatEditor m_LoadDimSizeEditor;
        private float loadDimSizeEditor;
        [SerializeField]
        private IntEditor m_PartsOfLineEditor;
        private int partsOfLineEditor;

        #endregion private vars

        #region Properties
        /// <summary>
        /// Created lazily, so GetUpdatedParameter still has an object to fill if an edit ends
        /// before the first server update arrives; UpdateMenu replaces it with the server's
        /// instance.
        /// </summary>
        QuickLiftSetupPg1Parameter PanelParameter
        {
            get { 
                if (panelParameter == null)
                {
                    panelParameter = new QuickLiftSetupPg1Parameter();
                }
                return panelParameter; 
            }

            set { panelParameter = value; }
        }

        /// <summary>
        /// Each float setter stores value.Trim() rather than the raw value, so whatever Trim does
        /// is applied to every float on both the server-to-UI and the UI-to-server paths.
        /// </summary>
        public float LoadWeightEditor { get { return loadWeightEditor; } set { loadWeightEditor = value.Trim(); } }
        public float LoadHeightEditor { get { return loadHeightEditor; } set { loadHeightEditor = value.Trim(); } }
        public float LiftRadiusEditor { get { return liftRadiusEditor; } set { liftRadiusEditor = value.Trim(); } }
        public float LoadDimLengthEditor { get { return loadDimLengthEditor; } set { loadDimLengthEditor = value.Trim(); } }
        public float LoadDimWidthEditor { get { return loadDimWidthEditor; } set { loadDimWidthEditor = value.Trim(); } }
        public float LoadDimHeightEditor { get { return loadDimHeightEditor; } set { loadDimHeightEditor = value.Trim(); } }
        public float LoadDimDiameterEditor { get { return loadDimDiameterEditor; } set { loadDimDiameterEditor = value.Trim(); } }
        public float LoadDimSizeEditor { get { return loadDimSizeEditor; } set { loadDimSizeEditor = value.Trim(); } }
        /// <summary>
        /// The only integer field, stored as given with no Trim step.
        /// </summary>
        public int PartsOfLineEditor { get { return partsOfLineEditor; } set { partsOfLineEditor = value; } }

        #endregion Properties

        #region Public Methods

        #region NetworkedPanelManager overrides

        /// <summary>
        /// Runs base inspector setup first, then looks up the parts of line editor by name,
        /// replacing any reference assigned in the inspector.
        /// </summary>
        public override void InitInspectors()
        {
            base.InitInspectors();
            // The name passed here matches the property name bound in CreateProperties; if the
            // lookup returns null or another editor type, the as cast leaves the field null.
            m_PartsOfLineEditor = FindPropertyEditor("PartsOfLineEditor") as IntEditor;
        }

        // Need to set up Property editors with backing and update references.
        public override void CreateProperties()
        {
            // Base properties are created before this page's own nine.
            base.CreateProperties();

            // Strong.PropertyInfo takes the property from a lambda, not a string, so a renamed
            // property breaks the build rather than the binding. All nine calls share one
            // localization key and differ only in the fallback label text.
            BHPropertyUtil.CreateProperty(m_LoadWeightEditor, this, Strong.PropertyInfo((_3DLPQLSPg1Manager x) => x.LoadWeightEditor, null), m_localization, "ID_RTEditor__3DLPQLSPg1Manager__3DLPQLSPg1Manager", "Load Weight Editor: ");
            BHPropertyUtil.CreateProperty(m_LoadHeightEditor, this, Strong.PropertyInfo((_3DLPQLSPg1Manager x) => x.LoadHeightEditor, null), m_localization, "ID_RTEditor__3DLPQLSPg1Manager__3DLPQLSPg1Manager", "Load Height Editor: ");
            BHPropertyUtil.CreateProperty(m_LiftRadiusEditor, this, Strong.PropertyInfo((_3DLPQLSPg1Manager x) => x.LiftRadiusEditor, null), m_localization, "ID_RTEditor__3DLPQLSPg1Manager__3DLPQLSPg1Manager", "Lift Radius: ");
            BHPropertyUtil.CreateProperty(m_LoadDimLengthEditor, this, Strong.PropertyInfo((_3DLPQLSPg1Manager x) => x.LoadDimLengthEditor, null), m_localization, "ID_RTEditor__3DLPQLSPg1Manager__3DLPQLSPg1Manager", "Length: ");
            BHPropertyUtil.CreateProperty(m_LoadDimWidthEditor, this, Strong.PropertyInfo((_3DLPQLSPg1Manager x) => x.LoadDimWidthEditor, null), m_localization, "ID_RTEditor__3DLPQLSPg1Manager__3DLPQLSPg1Manager", "Width: ");
            BHPropertyUtil.CreateProperty(m_LoadDimHeightEditor, this, Strong.PropertyInfo((_3DLPQLSPg1Manager x) => x.LoadDimHeightEditor, null), m_localization, "ID_RTEditor__3DLPQLSPg1Manager__3DLPQLSPg1Manager", "Height: ");
            BHPropertyUtil.CreateProperty(m_LoadDimDiameterEditor, this, Strong.PropertyInfo((_3DLPQLSPg1Manager x) => x.LoadDimDiameterEditor, null), m_localization, "ID_RTEditor__3DLPQLSPg1Manager__3DLPQLSPg1Manager", "Diameter: ");
            BHPropertyUtil.CreateProperty(m_LoadDimSizeEditor, this, Strong.PropertyInfo((_3DLPQLSPg1Manager x) => x.LoadDimSizeEditor, null), m_localization, "ID_RTEditor__3DLPQLSPg1Manager__3DLPQLSPg1Manager", "Size: ");
            BHPropertyUtil.CreateProperty(m_PartsOfLineEditor, this, Strong.PropertyInfo((_3DLPQLSPg1Manager x) => x.PartsOfLineEditor, null), m_localization, "ID_RTEditor__3DLPQLSPg1Manager__3DLPQLSPg1Manager", "Parts Of Line: ");
        }

        /// <summary>
        /// Order matters: properties are bound before listeners are attached, and the panel is
        /// cleared before the server request, so a late reply is not wiped out by ClearPanel.
        /// </summary>
        public override void Init()
        {
            base.Init();

            CreateProperties();

            SetupInputFieldListeners();

            // Clear out the panel
            ClearPanel();

            // Get updates from server
            RequestServerUpdate();
        }

        public override void OnDestroy()
        {

        }

        public override void ClearPanel()
        {
            base.ClearPanel();
        }

        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {
            base.UpdatePanel(_objectDataDisplay);
        }

        public override void UpdateActiveEditors()
        {
            base.UpdateActiveEditors();
        }

        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            base.UpdateEditorValues(bTransformOnly); 	// from parent
        }

        // tell the network manager to send the values
        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();	// from parent
            // Each listener fires on end of edit, not on every keystroke, so one typed number
            // leads to one scheduled send.
            BHPropertyUtil.OnEndEditListenerToIF(m_LoadWeightEditor.transform, OnLoadWeightEditorChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_LoadHeightEditor.transform, OnLoadHeightEditorChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_LiftRadiusEditor.transform, OnLiftRadiusEditorChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_LoadDimLengthEditor.transform, OnLoadDimLengthEditorChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_LoadDimWidthEditor.transform, OnLoadDimWidthEditorChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_LoadDimHeightEditor.transform, OnLoadDimHeightEditorChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_LoadDimDiameterEditor.transform, OnLoadDimDiameterEditorChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_LoadDimSizeEditor.transform, OnLoadDimSizeEditorChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_PartsOfLineEditor.transform, OnPartsOfLineEditorChanged);
        }

        /// <summary>
        /// The nine handlers are identical. Deferring to end of frame lets several edits in one
        /// frame go out as a single update.
        /// </summary>
        private void OnLoadWeightEditorChanged()
        {
            SendUpdatesAtEndOfFrame();
        }
        private void OnLoadHeightEditorChanged()
        {
            SendUpdatesAtEndOfFrame();
        }
        private void OnLiftRadiusEditorChanged()
        {
            SendUpdatesAtEndOfFrame();
        }
        private void OnLoadDimLengthEditorChanged()
        {
            SendUpdatesAtEndOfFrame();
        }
        private void OnLoadDimWidthEditorChanged()
        {
            SendUpdatesAtEndOfFrame();
        }
        private void OnLoadDimHeightEditorChanged()
        {
            SendUpdatesAtEndOfFrame();
        }
        private void OnLoadDimDiameterEditorChanged()
        {
            SendUpdatesAtEndOfFrame();
        }
        private void OnLoadDimSizeEditorChanged()
        {
            SendUpdatesAtEndOfFrame();
        }
        private void OnPartsOfLineEditorChanged()
        {
            SendUpdatesAtEndOfFrame();
        }


        // This is called when the UDP comm updates this
        // panel and UDPComm doing the update.
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            // A hard cast: a parameter of any other type throws InvalidCastException here, before
            // any editor is touched.
            PanelParameter = (QuickLiftSetupPg1Parameter)_abstractParameter;

            // A server loadShape of -1 (none) disables Next; 0 (Custom) or higher enables it.
            nextButton.interactable = PanelParameter.loadShape >= 0;

            LoadWeightEditor = PanelParameter.loadWeight;
            LoadHeightEditor = PanelParameter.loadHeight;
            LiftRadiusEditor = PanelParameter.liftRadius;

            // Hide 
            m_LoadDimHeightEditor.gameObject.SetActive(PanelParameter.height.visible);
            m_LoadDimWidthEditor.gameObject.SetActive(PanelParameter.width.visible);
            m_LoadDimLengthEditor.gameObject.SetActive(PanelParameter.length.visible);
            m_LoadDimDiameterEditor.gameObject.SetActive(PanelParameter.diameter.visible);
            m_LoadDimSizeEditor.gameObject.SetActive(PanelParameter.size.visible);

            // Values are copied even for hidden dimensions, so a hidden editor still holds the
            // server's value and sends it back in GetUpdatedParameter.
            LoadDimHeightEditor = PanelParameter.height.value;
            LoadDimWidthEditor = PanelParameter.width.value;
            LoadDimLengthEditor = PanelParameter.length.value;
            // Diameter is trimmed here as well as in its setter, so it passes through Trim twice
            // on this path.
            LoadDimDiameterEditor = PanelParameter.diameter.value.Trim();
            LoadDimSizeEditor = PanelParameter.size.value;

            PartsOfLineEditor = PanelParameter.partsOfLine;

            // Uses the same loadShape value that set the Next button.
            LoadDimensionImage(PanelParameter.loadShape);
            // Called last, after every property has been set.
            BHPropertyUtil.UpdateLabels();
        }


        /// <summary>
        /// Only Box, Cylinder and Sphere have their own sprites. Every other code falls to the
        /// default, so Custom (0), none (-1) and later shapes such as Rope (5) all show the box
        /// diagram.
        /// </summary>
        private void LoadDimensionImage(int shape)
        {
            switch (shape)
            {
                case ((int)PossibleShapes.Box):
                    // Resources.Load looks up the path under a Resources folder; the same box path
                    // is used again in the default branch.
                    dimensionImage.sprite = Resources.Load<Sprite>("Rigging/Website Graphics/Load_Box_Dimensions");
                    break;
                case ((int)PossibleShapes.Cylinder):
                    dimensionImage.sprite = Resources.Load<Sprite>("Rigging/Website Graphics/Load_Cyl_Dimensions");
                    break;
                case ((int)PossibleShapes.Sphere):
                    dimensionImage.sprite = Resources.Load<Sprite>("Rigging/Website Graphics/Load_Sphere_Dimensions");
                    break;
                default:
                    dimensionImage.sprite = Resources.Load<Sprite>("Rigging/Website Graphics/Load_Box_Dimensions");
                    break;
            }
        }

        #endregion

        #region Base Steps

        /// GetURI() returns the URI that should receive the update command.
        //          Needs to override for the view or menu that this selector is used for.
        //        URILibrary.<something>  returning one of the selected URI strings.
        public override string GetURI()
        {
            // The base class uses this target when it posts this page's updates.
            return URILibrary.QuickLiftSetupPg1();
        }

        public override string GetCommandName()
        {
            // Command name paired with GetURI for this page's update messages.
            return "QuickLiftSetupPg1Command";
        }

        /// GetUpdatedParameter()
        //      This is called before the NetworkPanelManager sendServerUpdates() calls the UDP method.
        //      In the overridden method this should update the PanelParamter (should look like)
        //      PanelParameter.anElement = myUIElementField;
        //      return PanelParameter;
        // returns the base.PanelParamter updated with form data.
        public override AbstractParameter GetUpdatedParameter()
        {
            // This is the mirror of UpdateMenu: it writes back the same scalar fields but not the
            // visible flags or loadShape, which the server keeps. The shape is changed only
            // through SetLoadType.
            PanelParameter.loadHeight = LoadHeightEditor;
            PanelParameter.loadWeight = LoadWeightEditor;
            PanelParameter.liftRadius = LiftRadiusEditor;

            PanelParameter.height.value = LoadDimHeightEditor;
            PanelParameter.width.value = LoadDimWidthEditor;
            PanelParameter.length.value = LoadDimLengthEditor;
            // Diameter is trimmed again on the way out, matching the double trim in UpdateMenu.
            PanelParameter.diameter.value = LoadDimDiameterEditor.Trim();
            PanelParameter.size.value = LoadDimSizeEditor;
            // The lazily created or server-supplied object itself is changed in place and
            // returned, not a copy.
            PanelParameter.partsOfLine = PartsOfLineEditor;

            return PanelParameter;
        }
        #endregion region

        #region Button Clicked Methods

        /// <summary>
        /// First screen load type button clicked, this send message to server and continues to next panel/screen.
        /// </summary>
        /// <param name="shape"></param>
        public void SetLoadType(int shape)
        {
            // Posts only the shape to its own URI and hands SendServerUpdates over as a delegate
            // rather than calling it here.
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(
                URILibrary.SetLoadType(),
                new LoadTypeParameter(shape),
                SendServerUpdates);

            // Set locally straight away with the same rule as UpdateMenu, so a negative shape
            // disables Next.
            nextButton.interactable = shape >= 0;
        }
        #endregion ButtonMethods

        #endregion Public Methods

   }
}
