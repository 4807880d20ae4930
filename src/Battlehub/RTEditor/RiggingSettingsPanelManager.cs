/*
 * A settings panel that binds inspector-assigned editor widgets to properties of this class. Each
 * property reads and writes its own store: PlayerPrefsUtil keys, WebCallsUtil calls,
 * SettingsManager.Instance.CurrentSettings or CurrentAppSettings, the LiftPlanInfo found in the
 * scene, and the IXTELIXGrid singleton. Init fills the unit dropdown, then runs
 * UpdateEditorValues, then CreateProperties, then SetupInputFieldListeners, so backing fields such
 * as showGrid hold the stored flags before any editor is bound. End-edit listeners then push grid
 * values to the grid or the web. The reset button opens a confirmation dialog whose accept path
 * rewrites the plan info, clears PlayerPrefs, reinitializes the scene manager and reloads the
 * editors.
 */
using System;
using System.Collections.Generic;

using Battlehub.Utils;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using UnityObject = UnityEngine.Object;
using Battlehub.RTCommon;
using Battlehub.RTHandles;

using UnityEngine.SceneManagement;
using Battlehub.RTEditor;
using UnityEngine.Events;

using Battlehub.UIControls.Dialogs;

namespace Battlehub.RTEditor
{
    /// <summary>
    /// Each override below calls its PanelManager base method first and then adds this panel's own
    /// work.
    /// </summary>
    public class RiggingSettingsPanelManager : PanelManager
    {
        /*** Settings Data ***/
        
        [SerializeField] private Button ResetButton = null;

        // RIGGING PLAN INFO SETTINGS
        [SerializeField] private DropDownEditor m_UnitOfMeasurement = null;
        private int unitOfMeasurement;

        /// <summary>
        /// The editor fields are assigned in the Unity inspector and default to null.
        /// CreateProperties passes them to BHPropertyUtil, and Init and SetupInputFieldListeners
        /// dereference several of them, so each of those must be assigned before Init runs.
        /// </summary>
        [Header("Rigging Plan Info")]
        [SerializeField] private StringEditor NameEditor = null;
        [SerializeField] private StringEditor DescriptionEditor = null;
        [SerializeField] private StringEditor CustomerEditor = null;
        [SerializeField] private EnumEditor PrivatePublicPlanEditor = null;

        [SerializeField] private FloatEditor IncrementValueEditor = null;

        [Header("Rigging Settings")]
        [SerializeField] private BoolEditor SlingResizeEditor = null;

        //GRID AND ENVIRONMENT SETTINGS
        private Settings CurrSettings { get { return SettingsManager.Instance.CurrentSettings; } }

        [Header("Grid Settings")]
        [SerializeField] private EnumEditor m_ground = null;

        [SerializeField] private EnumEditor m_sky = null;

        /// <summary>
        /// SetupInputFieldListeners reads m_showGrid.transform, as it does for the other toggles
        /// and int fields that get end-edit listeners.
        /// </summary>
        [SerializeField] private BoolEditor m_showGrid = null;

        [SerializeField] private BoolEditor m_showGridLabels = null;

        [SerializeField] private BoolEditor m_showOrigin = null;

        [SerializeField] private BoolEditor m_showOriginY = null;
        private bool showOriginY;

        [SerializeField] private BoolEditor m_showSeeThrough = null;

        [SerializeField] private BoolEditor m_showAtRiggingLayer = null;
        private bool showAtRiggingLayer;

        [SerializeField] private IntEditor m_gridThickness = null;

        [SerializeField] private IntEditor m_NumberOfRows = null;
        private int numberOfRows;

        [SerializeField] private IntEditor m_GridSpacing = null;

        [SerializeField] private ColorEditor m_xLinesColor = null;

        [SerializeField] private ColorEditor m_zLinesColor = null;
        // Environment Settings
        private TerrainHandler.TerrainTypes ground = TerrainHandler.TerrainTypes.ASPHALT;
        private SkyboxHandler.Skyboxes sky = SkyboxHandler.Skyboxes.BLUE;
        // Grid Settings
        private bool showGrid = true;
        /// <summary>
        /// These flags start true. ShowGrid, ShowGridLabels and ShowOrigin return them directly,
        /// and UpdateEditorValues overwrites them from CurrSettings.
        /// </summary>
        private bool showGridLabels = true;
        private bool showOrigin = true;
        private bool showSeeThrough = true;
        /// <summary>
        /// This is only the fallback for the GridThickness getter when "gridThickness" is not
        /// stored. UpdateEditorValues writes that key using a fallback of 2, so after one call this
        /// 10 is no longer reached.
        /// </summary>
        private int gridThickness = 10;
        /// <summary>
        /// This is the value GridSpacing returns until its editor sets a new one, so the first
        /// SetGridSpacing sends 5 unless the user edits it.
        /// </summary>
        private int gridSpacing = 5;
        /// <summary>
        /// xLinesColor and zLinesColor are only fallbacks for the color getters when their
        /// PlayerPrefsUtil keys are absent. The setters never write these fields.
        /// </summary>
        private Color xLinesColor = Color.black;
        private Color zLinesColor = Color.black;

        // DIMENSION SETTINGS

        [Header("Dimension Settings")]
        [Space(20)]
        [SerializeField] private IntEditor m_dimensionTextSizeEditor = null;

        [SerializeField] private ColorEditor m_dimensionTextColorEditor = null;

        [SerializeField] private IntEditor m_dimensionLineSizeEditor = null;

        [SerializeField] private ColorEditor m_dimensionLineColorEditor = null;

        // The settings themselves
        private int m_dimensionTextSize = 5;
        private Color m_dimensionTextColor = Color.black;
        private int m_dimensionLineSize = 5;
        private Color m_dimensionLineColor = Color.black;


        // RIGGING SETTINGS

        [Header("Rigging Settings")]
        [Space(20)]
        [SerializeField] private IntEditor m_riggingTextSizeEditor = null;

        [SerializeField] private ColorEditor m_riggingTextColorEditor = null;

        [SerializeField] private IntEditor m_riggingLineSizeEditor = null;

        [SerializeField] private ColorEditor m_riggingLineColorEditor = null;

        // The settings themselves
        private int m_riggingTextSize = 5;
        private Color m_riggingTextColor = Color.black;
        private int m_riggingLineSize = 5;
        private Color m_riggingLineColor = Color.black;

        /*** Actual Settings Properties ***/

        // RIGGING PLAN INFO SETTINGS

        public int UnitOfMeasurement
        {
            // The getter reads SettingsManager.Instance.CurrentUnits. The setter writes the
            // "Units" key and sends the value through WebCallsUtil.EditSettings, and does not
            // change CurrentUnits here. Init lists "Imperial" then "Metric" in the dropdown, and
            // ResetSettings writes 0.
            get { return (int)SettingsManager.Instance.CurrentUnits; }
            set
            {
                PlayerPrefsUtil.SetInt("Units", value);
                WebCallsUtil.EditSettings("Units", value); // Identify which setting you want to edit, and edit it
            }
        }

        public LiftPlanInfo LiftPlanInfo
        {
            // Each access runs a fresh FindObjectOfType scene search, and the plan-info properties
            // below go through it on every get and set. When no LiftPlanInfo exists it returns
            // null, and then those accessors throw a NullReferenceException.
            get { return UnityEngine.Object.FindObjectOfType<LiftPlanInfo>(); }
        }

        public string RiggingPlanName
        {
            get { return LiftPlanInfo.Name; }
            set { LiftPlanInfo.Name = value; }
        }

        public string RiggingPlanDescription
        {
            get { return LiftPlanInfo.Description; }
            set { LiftPlanInfo.Description = value; }
        }

        public string RiggingPlanCustomer
        {
            get { return LiftPlanInfo.Customer; }
            set { LiftPlanInfo.Customer = value; }
        }

        public enum PrivatePublicPlan { PRIVATE, PUBLIC }
        /// <summary>
        /// This maps the bool LiftPlanInfo.IsPublic onto an enum so an EnumEditor can show it.
        /// false reads as PRIVATE and true reads as PUBLIC. Assigning PUBLIC stores true, and any
        /// other value stores false.
        /// </summary>
        public PrivatePublicPlan PublicPlan
        {
            get 
            {
                if (LiftPlanInfo.IsPublic == false)
                    return PrivatePublicPlan.PRIVATE;
                else
                    return PrivatePublicPlan.PUBLIC;
            }
            set
            {
                 LiftPlanInfo.IsPublic = value == PrivatePublicPlan.PUBLIC;
            }
        }

        public float IncrementValue
        {
            get
            {
                // Reading this property also overwrites the static A1ABHUtils.IncrementValue from
                // PlayerPrefsUtil. With no stored "IncrementValue" key, both the static and the
                // returned value become 5.0. The setter updates the static and the key together.
                A1ABHUtils.IncrementValue = PlayerPrefsUtil.GetFloat("IncrementValue", 5.0f);
                return A1ABHUtils.IncrementValue;
            }
            set
            {
                A1ABHUtils.IncrementValue = value;
                PlayerPrefsUtil.SetFloat("IncrementValue", value);
            }
        }

        public bool SlingResize
        {
            // This is kept only in PlayerPrefsUtil under "SlingResize" and reads as true when the
            // key has never been written.
            get { return PlayerPrefsUtil.GetBool("SlingResize", true); }
            set
            {
                PlayerPrefsUtil.SetBool("SlingResize", value);
            }
        }

        // GRID AND ENVIRONMENTS SETTINGS

        public TerrainHandler.TerrainTypes Ground
        {
            // Ground and Sky read the enum back from CurrSettings by int cast. Their setters store
            // the value under "ground"/"sky" and send it through WebCallsUtil, and do not write
            // CurrSettings here.
            get { return (TerrainHandler.TerrainTypes) CurrSettings.Ground; }
            set
            {
                PlayerPrefsUtil.SetInt("ground", (int)value);
                WebCallsUtil.EditGround(value); // Identify which setting you want to edit, and edit it
            }
        }

        public SkyboxHandler.Skyboxes Sky
        {
            get { return (SkyboxHandler.Skyboxes)CurrSettings.Sky; }
            set
            {
                PlayerPrefsUtil.SetInt("sky", (int)value);
                WebCallsUtil.EditSky(value);
            }
            
        }

        public bool ShowGrid
        {
            get { return showGrid; }
            set
            {
                // The field is assigned first, because the grid call below reads ShowGrid, which
                // returns that field.
                showGrid = value;
                PlayerPrefsUtil.SetBool("showGrid", value);
                IXTELIXSingleton<IXTELIXGrid>.Instance.SetGridActive(ShowGrid);
            }
        }

        public bool ShowGridLabels
        {
            get { return showGridLabels; }
            set
            {
                showGridLabels = value;
                PlayerPrefsUtil.SetBool("showGridLabels", value);
                // This calls SetGridActive with the Show Grid flag, so toggling labels leaves the
                // grid's visibility as ShowGrid sets it.
                IXTELIXSingleton<IXTELIXGrid>.Instance.SetGridActive(ShowGrid);
            }
        }

        public bool ShowOrigin
        {
            get { return showOrigin; }
            set
            {
                // This uses the same pattern as ShowGrid: field, then the "showOrigin" key, then
                // the grid is given the value read back from the property.
                showOrigin = value;
                PlayerPrefsUtil.SetBool("showOrigin", value);
                IXTELIXSingleton<IXTELIXGrid>.Instance.SetOriginActive(ShowOrigin);
            }
        }

        public bool ShowOriginY
        {
            get { return showOriginY; }
            set
            {
                // showOriginY has no initializer, so it reads false until UpdateEditorValues
                // copies CurrSettings.ShowJobsiteOriginY into it.
                showOriginY = value;
                PlayerPrefsUtil.SetBool("showOriginY", value);
                IXTELIXSingleton<IXTELIXGrid>.Instance.SetOriginYActive(ShowOriginY);
            }
        }

        public bool ShowSeeThrough
        {
            // The getter prefers the stored "showSeeThrough" key and falls back to the field,
            // which starts true. The setter writes both, so after any set they agree.
            get { return PlayerPrefsUtil.GetBool("showSeeThrough", showSeeThrough); }
            set
            {
                showSeeThrough = value;
                PlayerPrefsUtil.SetBool("showSeeThrough", value);
                IXTELIXSingleton<IXTELIXGrid>.Instance.SetGridSeeThrough(showSeeThrough);
            }
        }
        /// <summary>
        /// This is held only in the field and starts false. Unlike the other grid toggles, the
        /// setter writes no PlayerPrefsUtil key, so the value lasts only as long as this instance.
        /// </summary>
        public bool ShowAtRiggingLayer
        {
            get { return showAtRiggingLayer; }
            set
            {
                showAtRiggingLayer = value;
                IXTELIXSingleton<IXTELIXGrid>.Instance.ShowGridAtLayer(showAtRiggingLayer);
            }
        }
        public int GridThickness
        {
            // For example, if the key is stored as 4, the getter returns 4. If the key is missing,
            // it returns the field's 10. The setter writes only the key, and the grid receives the
            // thickness later in SetGridThickness.
            get { return PlayerPrefsUtil.GetInt("gridThickness", gridThickness); }
            set
            {
                PlayerPrefsUtil.SetInt("gridThickness", value);
            }
        }


        /// <summary>
        /// This holds the row count in the field only; it starts at 0. SetNumberOfRows passes it to
        /// the grid when its input field ends editing.
        /// </summary>
        public int NumberOfRows
        {
            get { return numberOfRows; }
            set 
            { 
                numberOfRows = value;
            }
        }

        /// <summary>
        /// GridSpacing likewise only stores the value, and SetGridSpacing forwards it to the grid
        /// on end edit.
        /// </summary>
        public int GridSpacing
        {
            get { return gridSpacing; }
            set
            {
                gridSpacing = value;
            }
        }

        public Color XLinesColor
        {
            get { return PlayerPrefsUtil.GetColor("xLinesColor", xLinesColor); }
            set
            {
                PlayerPrefsUtil.SetColor("xLinesColor", value);
                // The color is written to the key first and then read back through the getter. The
                // grid therefore receives the same value that a later read of XLinesColor returns.
                IXTELIXSingleton<IXTELIXGrid>.Instance.SetLineXColor(XLinesColor);
            }
        }

        public Color ZLinesColor
        {
            get { return PlayerPrefsUtil.GetColor("zLinesColor", zLinesColor); }
            set
            {
                PlayerPrefsUtil.SetColor("zLinesColor", value);
                IXTELIXSingleton<IXTELIXGrid>.Instance.SetLineZColor(ZLinesColor);
            }
        }
        
        // DIMENSIONS SETTINGS (Properties which read the dedicated app Settings (i.e. SettingsManager.Instance.CurrentAppSettings.) rather than PlayerPrefs)

        public int MDimensionTextSize
        {
            // The getter reads CurrentAppSettings. The setter only hands the value to
            // WebCallsUtil, and CurrentAppSettings is not written here. The other dimension
            // properties below follow the same split.
            get { return SettingsManager.Instance.CurrentAppSettings.appDimensionTextSize; }
            set
            {
                WebCallsUtil.EditDimensionTextSize(value);
            }
        }

        public Color MDimensionTextColor
        {
            // Colors are stored in CurrentAppSettings as hex strings, and ColorUtil.ColorFromHex
            // turns them into a Color on every read.
            get { return ColorUtil.ColorFromHex(SettingsManager.Instance.CurrentAppSettings.appDimensionTextColor); }
            set
            {
                WebCallsUtil.EditDimensionTextColor(value);
            }
        }

        public int MDimensionLineSize
        {
            get { return SettingsManager.Instance.CurrentAppSettings.appDimensionLineWidth; }
            set
            {
                WebCallsUtil.EditDimensionLineWidth(value);
            }
        }

        public Color MDimensionLineColor
        {
            get { return ColorUtil.ColorFromHex(SettingsManager.Instance.CurrentAppSettings.appDimensionLineColor); }
            set
            {
                WebCallsUtil.EditDimensionLineColor(value);
            }
        }

        public int MRiggingTextSize
        {
            // The rigging properties, unlike the dimension ones, write straight into
            // CurrentAppSettings and make no web call.
            get { return SettingsManager.Instance.CurrentAppSettings.appRiggingTextSize; }
            set
            {
                SettingsManager.Instance.CurrentAppSettings.appRiggingTextSize = value;
            }
        }

        public Color MRiggingTextColor
        {
            get { return ColorUtil.ColorFromHex(SettingsManager.Instance.CurrentAppSettings.appRiggingTextColor); }
            set
            {
                // ToHtmlStringRGB drops alpha and yields six hex digits. Pure red becomes
                // "#FF0000", so any transparency picked in the editor is lost when stored.
                SettingsManager.Instance.CurrentAppSettings.appRiggingTextColor = "#" + ColorUtility.ToHtmlStringRGB(value);
            }
        }

        public int MRiggingLineSize
        {
            get { return SettingsManager.Instance.CurrentAppSettings.appRiggingLineWidth; }
            set
            {
                SettingsManager.Instance.CurrentAppSettings.appRiggingLineWidth = value;
            }
        }

        public Color MRiggingLineColor
        {
            get { return ColorUtil.ColorFromHex(SettingsManager.Instance.CurrentAppSettings.appRiggingLineColor); }
            set
            {
                SettingsManager.Instance.CurrentAppSettings.appRiggingLineColor = "#" + ColorUtility.ToHtmlStringRGB(value);
            }
        }
        


        public override void CreateProperties()
        {
            // The base panel's properties are created before this panel's own bindings.
            base.CreateProperties();

            //NOTE: The reason we need these weird calls, is that "BHPropertyUtil" properties call the properties (Name vs Ground...) functions of mange settings and propegate to settignsManager for data transfer locall and API

            // RIGGING PLAN INFO SETTINGS

            BHPropertyUtil.CreateProperty(m_UnitOfMeasurement, this, Strong.PropertyInfo((RiggingSettingsPanelManager x) => x.UnitOfMeasurement), m_localization, "ID_RTEditor_RiggingPlanInfo_UnitOfMeasurement", "System of Measurement"); 

            // Each call pairs an editor with one property of this class, selected through a
            // Strong.PropertyInfo lambda. It also passes a localization key plus a fallback label,
            // so the editor's reads and writes go through the property accessors above.
            BHPropertyUtil.CreateProperty(NameEditor, this, Strong.PropertyInfo((RiggingSettingsPanelManager x) => x.RiggingPlanName), m_localization, "ID_RTEditor_RiggingPlanInfo_Name", "Name");
            BHPropertyUtil.CreateProperty(DescriptionEditor, this, Strong.PropertyInfo((RiggingSettingsPanelManager x) => x.RiggingPlanDescription), m_localization, "ID_RTEditor_RiggingPlanInfo_Description", "Description");
            BHPropertyUtil.CreateProperty(CustomerEditor, this, Strong.PropertyInfo((RiggingSettingsPanelManager x) => x.RiggingPlanCustomer), m_localization, "ID_RTEditor_RiggingPlanInfo_Customer", "Customer");
            BHPropertyUtil.CreateProperty(PrivatePublicPlanEditor, this, Strong.PropertyInfo((RiggingSettingsPanelManager x) => x.PublicPlan), m_localization, "ID_RTEditor_RiggingPlanInfo_Public", "Public");

            BHPropertyUtil.CreateProperty(IncrementValueEditor, this, Strong.PropertyInfo((RiggingSettingsPanelManager x) => x.IncrementValue), m_localization, "ID_RTEditor_RiggingPlanInfo_IncrementValue", "Increment");

            BHPropertyUtil.CreateProperty(SlingResizeEditor, this, Strong.PropertyInfo((RiggingSettingsPanelManager x) => x.SlingResize), m_localization, "ID_RTEditor_RiggingPlanInfo_SlingResize", "Sling Resize to Nearest Whole Number");



            // GRID AND ENVIRONMENT SETTINGS

            BHPropertyUtil.CreateProperty(m_ground, this, Strong.PropertyInfo((RiggingSettingsPanelManager x) => x.Ground), m_localization, "ID_RTEditor_EditEnvironment_Ground", "Ground:");
            // The ground and sky editors are EnumEditors, so the bound property types TerrainTypes
            // and Skyboxes decide the choices they show.
            BHPropertyUtil.CreateProperty(m_sky, this, Strong.PropertyInfo((RiggingSettingsPanelManager x) => x.Sky), m_localization, "ID_RTEditor_EditEnvironment_Sky", "Sky:");

            BHPropertyUtil.CreateProperty(m_showGrid, this, Strong.PropertyInfo((RiggingSettingsPanelManager x) => x.ShowGrid), m_localization, "ID_RTEditor_EditGridData_ShowGrid", "Show Grid:");

            BHPropertyUtil.CreateProperty(m_showGridLabels, this, Strong.PropertyInfo((RiggingSettingsPanelManager x) => x.ShowGridLabels), m_localization, "ID_RTEditor_EditGridData_ShowGridLabels", "ShowGridLabels:");

            BHPropertyUtil.CreateProperty(m_showOrigin, this, Strong.PropertyInfo((RiggingSettingsPanelManager x) => x.ShowOrigin), m_localization, "ID_RTEditor_EditGridData_ShowOrigin", "Show Origin:");

            BHPropertyUtil.CreateProperty(m_showOriginY, this, Strong.PropertyInfo((RiggingSettingsPanelManager x) => x.ShowOriginY), m_localization, "ID_RTEditor_EditGridData_ShowOriginY", "Show Origin Y:");


            BHPropertyUtil.CreateProperty(m_showSeeThrough, this, Strong.PropertyInfo((RiggingSettingsPanelManager x) => x.ShowSeeThrough), m_localization, "ID_RTEditor_EditGridData_ShowSeeThrough", "Show See-Through:");

            BHPropertyUtil.CreateProperty(m_showAtRiggingLayer, this, Strong.PropertyInfo((RiggingSettingsPanelManager x) => x.ShowAtRiggingLayer), m_localization, "ID_RTEditor_EditGridData_ShowAtRiggingLayer", "Show At RiggingLayer:");

            // GridThickness, NumberOfRows and GridSpacing are bound to IntEditors. Their values
            // reach the grid through the end-edit listeners, not through their setters.
            BHPropertyUtil.CreateProperty(m_gridThickness, this, Strong.PropertyInfo((RiggingSettingsPanelManager x) => x.GridThickness), m_localization, "ID_RTEditor_EditGridData_GridThickness", "Grid Thickness:");

            BHPropertyUtil.CreateProperty(m_NumberOfRows, this, Strong.PropertyInfo((RiggingSettingsPanelManager x) => x.NumberOfRows), m_localization, "ID_RTEditor_EditGridData_NumberOfRows", "Number of Rows:");

            BHPropertyUtil.CreateProperty(m_GridSpacing, this, Strong.PropertyInfo((RiggingSettingsPanelManager x) => x.GridSpacing), m_localization, "ID_RTEditor_EditGridData_GridSpacing", "Grid Scale:");

            BHPropertyUtil.CreateProperty(m_xLinesColor, this, Strong.PropertyInfo((RiggingSettingsPanelManager x) => x.XLinesColor), m_localization, "ID_RTEditor_EditGridData_XLinesColor", "X Lines Color:");

            BHPropertyUtil.CreateProperty(m_zLinesColor, this, Strong.PropertyInfo((RiggingSettingsPanelManager x) => x.ZLinesColor), m_localization, "ID_RTEditor_EditGridData_ZLinesColor", "Z Lines Color:");

            // DIMENSION SETTINGS
            BHPropertyUtil.CreateProperty(m_dimensionTextSizeEditor, this, Strong.PropertyInfo((RiggingSettingsPanelManager x) => x.MDimensionTextSize), m_localization, "ID_RTEditor_SettingsDialog_DimensionTextSize", "Text Size:");

            BHPropertyUtil.CreateProperty(m_dimensionTextColorEditor, this, Strong.PropertyInfo((RiggingSettingsPanelManager x) => x.MDimensionTextColor), m_localization, "ID_RTEditor_SettingsDialog_DimensionTextColor", "Text Color:");

            BHPropertyUtil.CreateProperty(m_dimensionLineSizeEditor, this, Strong.PropertyInfo((RiggingSettingsPanelManager x) => x.MDimensionLineSize), m_localization, "ID_RTEditor_SettingsDialog_DimensionLineSize", "Line Size:");

            BHPropertyUtil.CreateProperty(m_dimensionLineColorEditor, this, Strong.PropertyInfo((RiggingSettingsPanelManager x) => x.MDimensionLineColor), m_localization, "ID_RTEditor_SettingsDialog_DimensionLineColor", "Line Color:");


            // RIGGING SETTINGS
            BHPropertyUtil.CreateProperty(m_riggingTextSizeEditor, this, Strong.PropertyInfo((RiggingSettingsPanelManager x) => x.MRiggingTextSize), m_localization, "ID_RTEditor_SettingsDialog_RiggingTextSize", "Text Size:");

            BHPropertyUtil.CreateProperty(m_riggingTextColorEditor, this, Strong.PropertyInfo((RiggingSettingsPanelManager x) => x.MRiggingTextColor), m_localization, "ID_RTEditor_SettingsDialog_RiggingTextColor", "Text Color:");

            BHPropertyUtil.CreateProperty(m_riggingLineSizeEditor, this, Strong.PropertyInfo((RiggingSettingsPanelManager x) => x.MRiggingLineSize), m_localization, "ID_RTEditor_SettingsDialog_RiggingLineSize", "Line Size:");

            BHPropertyUtil.CreateProperty(m_riggingLineColorEditor, this, Strong.PropertyInfo((RiggingSettingsPanelManager x) => x.MRiggingLineColor), m_localization, "ID_RTEditor_SettingsDialog_RiggingLineColor", "Line Color:");
        }

        public override void Init()
        {
            base.Init();

            // The order of this list is the order the dropdown shows: "Imperial" first and
            // "Metric" second.
            List<string> unitOptions = new List<string>();
            unitOptions.Add("Imperial");
            unitOptions.Add("Metric");
            m_UnitOfMeasurement.UpdateOptions(unitOptions);

            // This must run before CreateProperties so the properties already hold the current
            // grid flags when the editors are bound. SetupInputFieldListeners runs last because it
            // attaches to those editors' controls.
            UpdateEditorValues();
            CreateProperties();
            SetupInputFieldListeners();
        }

        /// <summary>
        /// This copies the current value of each dimension and rigging property into
        /// CurrentAppSettings. Sizes are copied as ints, and colors are re-encoded as "#RRGGBB"
        /// through ToHtmlStringRGB, which drops alpha.
        /// </summary>
        private void ApplySettings()
        {
            // Dimension Settings
            SettingsManager.Instance.CurrentAppSettings.appDimensionTextSize = MDimensionTextSize;
            SettingsManager.Instance.CurrentAppSettings.appDimensionTextColor = "#" + ColorUtility.ToHtmlStringRGB(MDimensionTextColor);
            SettingsManager.Instance.CurrentAppSettings.appDimensionLineWidth = MDimensionLineSize;
            SettingsManager.Instance.CurrentAppSettings.appDimensionLineColor = "#" + ColorUtility.ToHtmlStringRGB(MDimensionLineColor);
            // Rigging Settings
            SettingsManager.Instance.CurrentAppSettings.appRiggingTextSize = MRiggingTextSize;
            SettingsManager.Instance.CurrentAppSettings.appRiggingTextColor = "#" + ColorUtility.ToHtmlStringRGB(MRiggingTextColor);
            SettingsManager.Instance.CurrentAppSettings.appRiggingLineWidth = MRiggingLineSize;
            SettingsManager.Instance.CurrentAppSettings.appRiggingLineColor = "#" + ColorUtility.ToHtmlStringRGB(MRiggingLineColor);

        }

        /// <summary>
        /// The flags are assigned through the property setters, not the fields. Each one therefore
        /// also writes its PlayerPrefsUtil key and updates the IXTELIXGrid. ResizeGrid runs after
        /// all of them.
        /// </summary>
        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            base.UpdateEditorValues(bTransformOnly);

            ShowGrid = CurrSettings.ShowGrid;
            ShowGridLabels = CurrSettings.ShowGridLabels;
            ShowOrigin = CurrSettings.ShowJobsiteOrigin;
            ShowOriginY = CurrSettings.ShowJobsiteOriginY;

            // The stored thickness is read with a fallback of 2 and written back, so the key
            // exists from here on. For example, with no stored key the key becomes 2.
            GridThickness = PlayerPrefsUtil.GetInt("gridThickness", 2);

            IXTELIXSingleton<IXTELIXGrid>.Instance.ResizeGrid();
        }

        /// <summary>
        /// One color is applied to both line directions. Each assignment stores its own key and
        /// updates the grid separately.
        /// </summary>
        public void UpdateColorSettings(Color color)
        {
            XLinesColor = color;
            ZLinesColor = color;
        }


        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();

            // The four toggles get end-edit handlers that push grid state to the web. The three
            // int fields get handlers that push their current value to the grid.
            BHPropertyUtil.OnEndEditListenerToToggle(m_showGrid.transform, SetGridActive, false);
            BHPropertyUtil.OnEndEditListenerToToggle(m_showGridLabels.transform, SetGridLabelsActive, false);
            BHPropertyUtil.OnEndEditListenerToToggle(m_showOrigin.transform, SetOriginActive, false);
            BHPropertyUtil.OnEndEditListenerToToggle(m_showOriginY.transform, SetOriginYActive, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_gridThickness.transform, SetGridThickness, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_NumberOfRows.transform, SetNumberOfRows, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_GridSpacing.transform, SetGridSpacing, false);

            // AddListener adds another handler each time this method runs. So repeated calls make
            // one click open the reset confirmation more than once.
            ResetButton.onClick.AddListener(ResetSettings);
        }

        /// <summary>
        /// This and the next three handlers make the same call. They send all four current grid
        /// flags together, whichever toggle changed.
        /// </summary>
        public void SetGridActive()
        {
            WebCallsUtil.EditGrid(ShowGrid, ShowGridLabels, ShowOrigin, ShowOriginY); // Identify which setting you want to edit, and edit it
        }

        public void SetGridLabelsActive()
        {
            WebCallsUtil.EditGrid(ShowGrid, ShowGridLabels, ShowOrigin, ShowOriginY); // Identify which setting you want to edit, and edit it
        }

        public void SetOriginActive()
        {
            WebCallsUtil.EditGrid(ShowGrid, ShowGridLabels, ShowOrigin, ShowOriginY); // Identify which setting you want to edit, and edit it
        }

        public void SetOriginYActive()
        {
            WebCallsUtil.EditGrid(ShowGrid, ShowGridLabels, ShowOrigin, ShowOriginY); // Identify which setting you want to edit, and edit it
        }

        public void SetGridThickness()
        {
            // The grid receives GridThickness as read at this moment, which comes from the stored
            // key or the fallback of 10.
            IXTELIXSingleton<IXTELIXGrid>.Instance.SetGridThickness(GridThickness);
        }

        public void SetNumberOfRows()
        {
            // NumberOfRows is still 0 here if its editor never set a value.
            IXTELIXSingleton<IXTELIXGrid>.Instance.SetNumberOfRows(NumberOfRows);
        }

        public void SetGridSpacing()
        {
            IXTELIXSingleton<IXTELIXGrid>.Instance.SetGridSpacing(GridSpacing);
        }

        public void ResetSettings()
        {
            // The window manager is resolved at click time, and the reset runs only in the accept
            // callback of the confirmation dialog. The "No" callback does nothing.
            var windowManager = IOC.Resolve<IWindowManager>();
            windowManager.Confirmation("Reset to defaults confirmation", "Are you sure you want to reset to default settings?",
                (sender, args) => {

                    // Writing 0 through the setter stores "Units" and sends the web call before
                    // PlayerPrefs.DeleteAll runs below.
                    UnitOfMeasurement = 0;
                    // The plan name, description, customer and visibility are written into the
                    // LiftPlanInfo found in the scene, so these lines need one to exist.
                    RiggingPlanName = "New Rigging Plan";
                    RiggingPlanDescription = "";
                    RiggingPlanCustomer = "";
                    PublicPlan = PrivatePublicPlan.PRIVATE;

                    // This clears Unity's PlayerPrefs store, and it runs after the unit and
                    // plan-info writes above.
                    PlayerPrefs.DeleteAll();

                    // The scene manager is reinitialized before UpdateEditorValues, so the flags
                    // that UpdateEditorValues copies come from CurrSettings after InitRD has run.
                    IXTELIXSingleton<IXTELIXSceneManager>.Instance.InitRD();
                    UpdateEditorValues();
                },

                (sender, args) => {},
                "Yes", "No"
                );
        }

    }
}
