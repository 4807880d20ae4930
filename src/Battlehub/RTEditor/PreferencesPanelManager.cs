/*
 * Backs the account preferences panel. Each public property mirrors one editor that is found by
 * name, and values travel to and from the server on two separate routes. General preferences come
 * in through UpdateMenu, which turns server strings and codes into dropdown indexes and enum
 * values, and go out through GetUpdatedParameter, which turns them back; most editors call
 * SendUpdatesAtEndOfFrame when an edit ends. Line widths, text sizes and colours belong to a
 * second app-settings record, which is posted straight away through CommLineOut and then requested
 * again. UpdateAppSettings loads that record without posting it. Init needs the editor fields to
 * be set before it wires listeners, and then it requests both records.
 */
using Battlehub.RTHandles;
using Battlehub.RTSaveLoad2.Interface;
using Battlehub.UIControls.MenuControl;
using HelperUtilities;
using Nova;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace Battlehub.RTEditor
{
    /// <summary>
    /// Each preference pairs a private backing field with a serialized editor reference. Most
    /// properties are plain get/set, so setting them does nothing beyond storing. The colour
    /// properties are the exception, because their setters can post to the server.
    /// </summary>
    public class PreferencesPanelManager : NetworkedPanelManager
    {
        /// <summary>
        /// Cast directly to and from Parameter.units as an int, so US is 0 and Metric is 1 by
        /// declaration order. Reordering these members would change what is stored.
        /// </summary>
        public enum UnitsEnum
        {
            US,     // Pounds, Inches
            Metric  // kilograms, Meters
        }

        /// <summary>
        /// These local numbers are not the server codes. Conversion in both directions goes through
        /// ReceivePrintResolution and SendPrintResolution, so changing a value here means changing
        /// both switches.
        /// </summary>
        public enum PrintResolutionEnums
        {
            Low = 0,
            Medium = 1,
            High = 2,
            Highest = 3,
        }

        /// <summary>
        /// The numeric value is never sent. UpdateMenu and GetUpdatedParameter convert to and from
        /// a bool by comparing with Yes, so Yes (0) stands for true.
        /// </summary>
        public enum YesNoEnums
        {
            Yes = 0,
            No = 1,
        }

        /// <summary>
        /// The explicit numbers, not the listing order, are what Parameter.ground stores, because
        /// both directions use a plain cast. For example, Concrete is 1 even though it is listed
        /// after Asphalt (2).
        /// </summary>
        public enum GroundEnums
        {
            None = 0,
            Asphalt = 2,
            Concrete = 1,
            Dirt = 4,
            Grass = 5,
            Sand = 3,
            Stone = 7,
            Water = 6,
        }

        /// <summary>
        /// Cast directly to and from Parameter.sky. An int with no named member still casts and
        /// round-trips unchanged, so an unknown server value survives a save.
        /// </summary>
        public enum SkyEnums
        {
            None = 0,
            Blue = 1,
            Cloudy = 4,
            DesertMountains = 10,
            GreenHills = 6,
            Hills = 5,
            Morning = 3,
            Mountains1 = 7,
            Mountains2 = 8,
            Overcast = 11,
            Sunset = 2,
            Afternoon = 12,
            LateAfternoon = 13,
        }

        /// <summary>
        /// Cast directly to and from Parameter.dimensionMode, so 0 and 1 are the stored codes.
        /// </summary>
        public enum DimensionModeEnums : int
        {
            AlwaysOnTop = 0,
            Obsurced = 1,
        }


        /// <summary>
        /// Record for the general preferences. UpdateMenu replaces it, and GetUpdatedParameter
        /// overwrites its fields and returns the same instance.
        /// </summary>
        private AccountPreferencesParameter parameter;
        private AccountPreferencesParameter Parameter
        {
            get
            {
                // Reads never see null. If UpdateMenu's cast fails and stores null, the next read
                // creates a fresh default record instead.
                if (parameter == null)
                {
                    parameter = new AccountPreferencesParameter();
                }
                return parameter;
            }
            set { parameter = value; }
        }

        /// <summary>
        /// Single shared app-settings record. Every colour setter and size handler writes one field
        /// into it and then posts the whole record, so earlier edits travel along with later ones.
        /// </summary>
        private AccountPreferencesAppSettingsParameter appSettingsParameter;
        private AccountPreferencesAppSettingsParameter AppSettingsParameter
        {
            get
            {
                // Created on first use, so a colour or size edit before any server data arrives
                // posts a record with only the edited fields set.
                if (appSettingsParameter == null)
                {
                    appSettingsParameter = new AccountPreferencesAppSettingsParameter();
                }
                return appSettingsParameter;
            }
            set { appSettingsParameter = value; }
        }

        /// <summary>
        /// The position in this list is the index held in Language. GetUpdatedParameter sends the
        /// string at that index, and UpdateMenu finds the index by exact string match. A server
        /// value spelled any other way therefore shows the first entry.
        /// </summary>
        private List<string> LanguageOptions = new List<string> { "English", "Deutsch", "español", "français", "italiano", "portoghese", "Nihongo", "Zhōngwén" };
        [SerializeField] private DropDownEditor m_Language;
        /// <summary>
        /// Index into LanguageOptions. It must lie between 0 and 7 when GetUpdatedParameter runs,
        /// or the list indexer throws ArgumentOutOfRangeException.
        /// </summary>
        private int language;
        public int Language
        {
            get { return language; }
            set { language = value; }
        }


        [SerializeField] private EnumEditor m_Units;
        private UnitsEnum units;
        public UnitsEnum Units
        {
            get { return units; }
            set { units = value; }
        }

        /// <summary>
        /// Display labels only. Their positions must match the server format strings in
        /// GetUpdatedParameter, and the label text must match the strings UpdateMenu looks up with
        /// IndexOf.
        /// </summary>
        private List<string> dateFormatOptions = new List<string> { "Month/Day/Year", "Day/Month/Year", "Year/Month/Day" };
        [SerializeField] private DropDownEditor m_DateFormat;
        private int dateFormat;
        public int DateFormat
        {
            get { return dateFormat; }
            set { dateFormat = value; }
        }
        /// <summary>
        /// The selected index is sent as-is, so a label's position is its server code. For example,
        /// "10.250,5" is code 1.
        /// </summary>
        private List<string> numberFormatOptions = new List<string> { "10,250.5", "10.250,5", "10 250,5" };
        [SerializeField] private DropDownEditor m_NumberFormat;
        /// <summary>
        /// Holds the raw server code. UpdateMenu passes it straight to the editor without clamping
        /// it.
        /// </summary>
        private int numberFormat;
        public int NumberFormat
        {
            get { return numberFormat; }
            set { numberFormat = value; }
        }

        [SerializeField] private BoolEditor m_LiftPlanIsPublic;
        /// <summary>
        /// Maps to Parameter.isPublic in both directions.
        /// </summary>
        private bool liftPlanIsPublic;
        public bool LiftPlanIsPublic
        {
            get { return liftPlanIsPublic; }
            set { liftPlanIsPublic = value; }
        }

        [SerializeField] private EnumEditor m_Ground;
        private GroundEnums ground;
        public GroundEnums Ground
        {
            get { return ground; }
            set { ground = value; }
        }

        [SerializeField] private EnumEditor m_Sky;
        private SkyEnums sky;
        public SkyEnums Sky
        {
            get { return sky; }
            set { sky = value; }
        }

        [SerializeField] private BoolEditor m_ShowShadows;
        private bool showShadows;
        public bool ShowShadows
        {
            get { return showShadows; }
            set { showShadows = value; }
        }

        [SerializeField] private BoolEditor m_ShowAxes;
        private bool showAxes;
        public bool ShowAxes
        {
            get { return showAxes; }
            set { showAxes = value; }
        }

        [SerializeField] private BoolEditor m_ShowGrid;
        private bool showGrid;
        public bool ShowGrid
        {
            get { return showGrid; }
            set { showGrid = value; }
        }

        [SerializeField] private BoolEditor m_ShowGridLabels;
        private bool showGridLabels;
        public bool ShowGridLabels
        {
            get { return showGridLabels; }
            set { showGridLabels = value; }
        }
        
        [SerializeField] private BoolEditor m_ShowJobsiteOriginXZ;
        private bool showJobsiteOriginXZ;
        public bool ShowJobsiteOriginXZ
        {
            get { return showJobsiteOriginXZ; }
            set { showJobsiteOriginXZ = value; }
        }

        [SerializeField] private BoolEditor m_ShowJobsiteOriginY;
        private bool showJobsiteOriginY;
        public bool ShowJobsiteOriginY
        {
            get { return showJobsiteOriginY; }
            set { showJobsiteOriginY = value; }
        }
        

        [SerializeField] private EnumEditor m_DimensionMode;
        /// <summary>
        /// Stored as the enum, and sent as its int.
        /// </summary>
        private DimensionModeEnums dimensionMode;
        public DimensionModeEnums DimensionMode
        {
            get { return dimensionMode; }
            set { dimensionMode = value; }
        }

        [SerializeField] private NoUnitsFloatEditor m_Increment;
        /// <summary>
        /// Copied to and from Parameter.increment without conversion in this class.
        /// </summary>
        private float increment;
        public float Increment
        {
            get { return increment; }
            set { increment = value; }
        }

        private List<string> WidthValues = new List<string> { "0.5", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" };
        private List<string> SizeValues = new List<string> { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" };
        [SerializeField] private FeetMetersFloatEditor m_CarrierClearance;
        /// <summary>
        /// The four clearance values are copied to and from Parameter unchanged here. Any
        /// feet/metre handling belongs to FeetMetersFloatEditor, not to this class.
        /// </summary>
        private float carrierClearance;
        public float CarrierClearance
        {
            get { return carrierClearance; }
            set { carrierClearance = value; }
        }

        [SerializeField] private FeetMetersFloatEditor m_BoomClearance;
        private float boomClearance;
        public float BoomClearance
        {
            get { return boomClearance; }
            set { boomClearance = value; }
        }
        
        [SerializeField] private FeetMetersFloatEditor m_RiggingClearance;
        private float riggingClearance;
        public float RiggingClearance
        {
            get { return riggingClearance; }
            set { riggingClearance = value; }
        }

        [SerializeField] private FeetMetersFloatEditor m_HookClearance;
        private float hookClearance;
        public float HookClearance
        {
            get { return hookClearance; }
            set { hookClearance = value; }
        }

        [SerializeField] private BoolEditor m_ShowSearchDetails;
        private bool showSearchDetails;
        public bool ShowSearchDetails
        {
            get { return showSearchDetails; }
            set { showSearchDetails = value; }
        }

        [SerializeField] private EnumEditor m_PrintResolution;
        private PrintResolutionEnums printResolution;
        public PrintResolutionEnums PrintResolution
        {
            get { return printResolution; }
            set { printResolution = value; }
        }

        [SerializeField] private EnumEditor m_DimensionZoom;
        /// <summary>
        /// Converted to the bool Parameter.dimensionZoom by comparing with Yes.
        /// </summary>
        private YesNoEnums dimensionZoom;
        public YesNoEnums DimensionZoom
        {
            get { return dimensionZoom; }
            set { dimensionZoom = value; }
        }

        [SerializeField] private EnumEditor m_DimensionBackground;
        private YesNoEnums dimensionBackground;
        public YesNoEnums DimensionBackground
        {
            get { return dimensionBackground; }
            set { dimensionBackground = value; }
        }


        [SerializeField] private ColorEditor m_DimensionLineColor;
        private Color dimensionLineColor;
        /// <summary>
        /// Assigning this property stores the colour and may also post the whole app-settings
        /// record. Code that only wants to load a value, like UpdateAppSettings, writes the backing
        /// field instead.
        /// </summary>
        public Color DimensionLineColor
        {
            get { return dimensionLineColor; }
            set
            {
                // The field is set before the call because SetDimensionLineColor reads the colour
                // back through the getter.
                dimensionLineColor = value;
                SetDimensionLineColor();
            }
        }
        /// <summary>
        /// The lookup for an object named "selectcolor" gates the post. When no such object is
        /// found, the colour is only stored locally. UpdateAppSettings writes the colour fields
        /// directly while loading, so those assignments never post back to the server.
        /// </summary>
        public void SetDimensionLineColor()
        {
            if (GameObject.Find("selectcolor") == null) return;

            // ToHtmlStringRGB gives six uppercase hex digits and drops alpha, so Color.red becomes
            // "#FF0000". Transparency is never sent.
            AppSettingsParameter.appDimensionLineColor = "#" + ColorUtility.ToHtmlStringRGB(DimensionLineColor);
            SendAppSettingUpdate();
        }

        [SerializeField] private ColorEditor m_DimensionTextColor;
        private Color dimensionTextColor;
        public Color DimensionTextColor
        {
            get { return dimensionTextColor; }
            set
            {
                dimensionTextColor = value;
                SetDimensionTextColor();
            }
        }
        /// <summary>
        /// Same pattern as SetDimensionLineColor, but for appDimensionTextColor. A successful call
        /// posts every app setting, not just this colour.
        /// </summary>
        public void SetDimensionTextColor()
        {
            if (GameObject.Find("selectcolor") == null) return;

            AppSettingsParameter.appDimensionTextColor = "#" + ColorUtility.ToHtmlStringRGB(DimensionTextColor);
            SendAppSettingUpdate();
        }

        

        [SerializeField] private ColorEditor m_ClearanceLineColor;
        private Color clearanceLineColor;
        public Color ClearanceLineColor
        {
            get { return clearanceLineColor; }
            set
            {
                clearanceLineColor = value;
                SetClearanceLineColor();
            }
        }
        /// <summary>
        /// Writes appClearanceLineColor. It posts only when the "selectcolor" object exists, like
        /// the other colour setters.
        /// </summary>
        public void SetClearanceLineColor()
        {
            if (GameObject.Find("selectcolor") == null) return;

            AppSettingsParameter.appClearanceLineColor = "#" + ColorUtility.ToHtmlStringRGB(ClearanceLineColor);
            SendAppSettingUpdate();
        }

        [SerializeField] private ColorEditor m_ClearanceTextColor;
        private Color clearanceTextColor;
        public Color ClearanceTextColor
        {
            get { return clearanceTextColor; }
            set
            {
                clearanceTextColor = value;
                SetClearanceTextColor();
            }
        }
        /// <summary>
        /// Writes appClearanceTextColor, with the same lookup gate and full-record post.
        /// </summary>
        public void SetClearanceTextColor()
        {
            if (GameObject.Find("selectcolor") == null) return;

            AppSettingsParameter.appClearanceTextColor = "#" + ColorUtility.ToHtmlStringRGB(ClearanceTextColor);
            SendAppSettingUpdate();
        }



        [SerializeField] private ColorEditor m_RiggingLineColor;
        private Color riggingLineColor;
        public Color RiggingLineColor
        {
            get { return riggingLineColor; }
            set
            {
                riggingLineColor = value;
                SetRiggingLineColor();
            }
        }
        /// <summary>
        /// Writes appRiggingLineColor, with the same lookup gate and full-record post.
        /// </summary>
        public void SetRiggingLineColor()
        {
            if (GameObject.Find("selectcolor") == null) return;

            AppSettingsParameter.appRiggingLineColor = "#" + ColorUtility.ToHtmlStringRGB(RiggingLineColor);
            SendAppSettingUpdate();
        }

        [SerializeField] private ColorEditor m_RiggingTextColor;
        private Color riggingTextColor;
        public Color RiggingTextColor
        {
            get { return riggingTextColor; }
            set
            {
                riggingTextColor = value;
                SetRiggingTextColor();
            }
        }
        /// <summary>
        /// Writes appRiggingTextColor, with the same lookup gate and full-record post.
        /// </summary>
        public void SetRiggingTextColor()
        {
            if (GameObject.Find("selectcolor") == null) return;

            AppSettingsParameter.appRiggingTextColor = "#" + ColorUtility.ToHtmlStringRGB(RiggingTextColor);
            SendAppSettingUpdate();
        }



        // textSizes
        [SerializeField] private IntEditor m_AppClearanceLineWidth;
        /// <summary>
        /// Plain property, so setting it posts nothing. Posting happens only in
        /// OnAppClearanceLineWidthChanged, after an edit ends in its editor.
        /// </summary>
        private int appClearanceLineWidth;
        public int AppClearanceLineWidth
        {
            get { return appClearanceLineWidth; }
            set { appClearanceLineWidth = value; }
        }

        [SerializeField] private IntEditor m_AppClearanceTextSize;
        private int appClearanceTextSize;
        public int AppClearanceTextSize
        {
            get { return appClearanceTextSize; }
            set { appClearanceTextSize = value; }
        }


        [SerializeField] private IntEditor m_AppDimensionLineWidth;
        private int appDimensionLineWidth;
        public int AppDimensionLineWidth
        {
            get { return appDimensionLineWidth; }
            set { appDimensionLineWidth = value; }
        }

        [SerializeField] private IntEditor m_AppDimensionTextSize;
        private int appDimensionTextSize;
        public int AppDimensionTextSize
        {
            get { return appDimensionTextSize; }
            set { appDimensionTextSize = value; }
        }



        [SerializeField] private IntEditor m_AppRiggingLineWidth;
        private int appRiggingLineWidth;
        public int AppRiggingLineWidth
        {
            get { return appRiggingLineWidth; }
            set { appRiggingLineWidth = value; }
        }

        [SerializeField] private IntEditor m_AppRiggingTextSize;
        private int appRiggingTextSize;
        public int AppRiggingTextSize
        {
            get { return appRiggingTextSize; }
            set { appRiggingTextSize = value; }
        }




        /// <summary>
        /// Each editor is found by the string name of its property. A name that doesn't match, or
        /// an editor of a different type, leaves the field null because of the 'as' cast.
        /// SetupInputFieldListeners would then fail when it reads .transform. The colour editors
        /// are looked up here, but they get no end-edit listener; their posting lives in the
        /// property setters.
        /// </summary>
        public override void InitInspectors()
        {
            base.InitInspectors();
            m_Language = FindPropertyEditor("Language") as DropDownEditor;
            m_Units = FindPropertyEditor("Units") as EnumEditor;
            m_DateFormat = FindPropertyEditor("DateFormat") as DropDownEditor;
            m_NumberFormat = FindPropertyEditor("NumberFormat") as DropDownEditor;
            m_LiftPlanIsPublic = FindPropertyEditor("LiftPlanIsPublic") as BoolEditor;

            m_Ground = FindPropertyEditor("Ground") as EnumEditor;
            m_Sky = FindPropertyEditor("Sky") as EnumEditor;
            m_ShowShadows = FindPropertyEditor("ShowShadows") as BoolEditor;
            m_ShowAxes = FindPropertyEditor("ShowAxes") as BoolEditor;
            m_ShowGrid = FindPropertyEditor("ShowGrid") as BoolEditor;
            m_ShowGridLabels = FindPropertyEditor("ShowGridLabels") as BoolEditor;
            m_ShowJobsiteOriginXZ = FindPropertyEditor("ShowJobsiteOriginXZ") as BoolEditor;
            m_ShowJobsiteOriginY = FindPropertyEditor("ShowJobsiteOriginY") as BoolEditor;
            m_DimensionMode = FindPropertyEditor("DimensionMode") as EnumEditor;

            m_Increment = FindPropertyEditor("Increment") as NoUnitsFloatEditor;
            m_CarrierClearance = FindPropertyEditor("CarrierClearance") as FeetMetersFloatEditor;
            m_BoomClearance = FindPropertyEditor("BoomClearance") as FeetMetersFloatEditor;
            m_RiggingClearance = FindPropertyEditor("RiggingClearance") as FeetMetersFloatEditor;
            m_HookClearance = FindPropertyEditor("HookClearance") as FeetMetersFloatEditor;
            m_ShowSearchDetails = FindPropertyEditor("ShowSearchDetails") as BoolEditor;

            m_PrintResolution = FindPropertyEditor("PrintResolution") as EnumEditor;
            m_DimensionZoom = FindPropertyEditor("DimensionZoom") as EnumEditor;
            m_DimensionBackground = FindPropertyEditor("DimensionBackground") as EnumEditor;

            // Colors
            m_DimensionLineColor = FindPropertyEditor("DimensionLineColor") as ColorEditor;
            m_DimensionTextColor = FindPropertyEditor("DimensionTextColor") as ColorEditor;
            m_ClearanceLineColor = FindPropertyEditor("ClearanceLineColor") as ColorEditor;
            m_ClearanceTextColor = FindPropertyEditor("ClearanceTextColor") as ColorEditor;
            m_RiggingLineColor = FindPropertyEditor("RiggingLineColor") as ColorEditor;
            m_RiggingTextColor = FindPropertyEditor("RiggingTextColor") as ColorEditor;

            // text size
            m_AppClearanceLineWidth = FindPropertyEditor("AppClearanceLineWidth") as IntEditor;
            m_AppClearanceTextSize = FindPropertyEditor("AppClearanceTextSize") as IntEditor;
            m_AppDimensionLineWidth = FindPropertyEditor("AppDimensionLineWidth") as IntEditor;
            m_AppDimensionTextSize = FindPropertyEditor("AppDimensionTextSize") as IntEditor;
            m_AppRiggingLineWidth = FindPropertyEditor("AppRiggingLineWidth") as IntEditor;
            m_AppRiggingTextSize = FindPropertyEditor("AppRiggingTextSize") as IntEditor;

        }
        public override void CreateProperties()
        {
            base.CreateProperties();

            // Runs after the base class has created its own properties.
            BHPropertyUtil.CreateAllProperties(this);
        }
        /// <summary>
        /// Order matters. Listeners are wired only after properties exist, and the editor fields
        /// must already be set by InitInspectors. The panel is cleared before the two server
        /// requests so that no stale values show while replies are pending.
        /// </summary>
        public override void Init()
        {
            base.Init();

            CreateProperties();

            // setup listeners for developer input field changes
            SetupInputFieldListeners();

            ClearPanel();
            // Starts the general-preferences request through the base class.
            RequestServerUpdate();

            // The app-settings record is requested separately, on its own URI.
            RequestAppSettingsData();
        }
        /// <summary>
        /// These overrides add nothing and simply defer to the base class.
        /// </summary>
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
            base.UpdateEditorValues(bTransformOnly);
        }
        /// <summary>
        /// The listener helper is chosen by editor kind: EnumField for dropdown and enum editors,
        /// Toggle for bool editors, and IF for numeric input fields. Every general preference ends
        /// in SendUpdatesAtEndOfFrame. The six size fields call their own handlers, which post the
        /// app-settings record instead.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();

            //Language
            BHPropertyUtil.OnEndEditListenerToEnumField(m_Language.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_Units.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_DateFormat.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_NumberFormat.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToToggle(m_LiftPlanIsPublic.transform, SendUpdatesAtEndOfFrame);

            BHPropertyUtil.OnEndEditListenerToEnumField(m_Ground.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_Sky.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToToggle(m_ShowShadows.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToToggle(m_ShowAxes.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToToggle(m_ShowGrid.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToToggle(m_ShowGridLabels.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToToggle(m_ShowJobsiteOriginXZ.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToToggle(m_ShowJobsiteOriginY.transform, SendUpdatesAtEndOfFrame);

            BHPropertyUtil.OnEndEditListenerToEnumField(m_DimensionMode.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToIF(m_Increment.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToIF(m_CarrierClearance.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToIF(m_BoomClearance.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToIF(m_RiggingClearance.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToIF(m_HookClearance.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToToggle(m_ShowSearchDetails.transform, SendUpdatesAtEndOfFrame);

            BHPropertyUtil.OnEndEditListenerToEnumField(m_PrintResolution.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_DimensionZoom.transform, SendUpdatesAtEndOfFrame);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_DimensionBackground.transform, SendUpdatesAtEndOfFrame);


            // App Text sizes
            BHPropertyUtil.OnEndEditListenerToIF(m_AppClearanceLineWidth.transform, OnAppClearanceLineWidthChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_AppClearanceTextSize.transform, OnAppClearanceTextSizeChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_AppDimensionLineWidth.transform, OnAppDimensionLineWidthChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_AppDimensionTextSize.transform, OnAppDimensionTextSizeChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_AppRiggingLineWidth.transform, OnAppRiggingLineWidthChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_AppRiggingTextSize.transform, OnAppRigghingTextSizeChanged);



        }


        /// <summary>
        /// The clamped value goes only into the outgoing record; the property keeps what was typed.
        /// For example, entering 0 posts 1, while AppClearanceLineWidth stays 0 until
        /// UpdateAppSettings reloads it.
        /// </summary>
        private void OnAppClearanceLineWidthChanged() 
        {
            AppSettingsParameter.appClearanceLineWidth = ValidateLineWidth(AppClearanceLineWidth);
            SendAppSettingUpdate();
        }

        /// <summary>
        /// Same flow for the clearance text size, clamped by ValidateTextSize.
        /// </summary>
        private void OnAppClearanceTextSizeChanged()
        {
            AppSettingsParameter.appClearanceTextSize= ValidateTextSize(AppClearanceTextSize);
            SendAppSettingUpdate();
        }

        /// <summary>
        /// Same flow for the dimension line width.
        /// </summary>
        private void OnAppDimensionLineWidthChanged()
        {
            AppSettingsParameter.appDimensionLineWidth = ValidateLineWidth(AppDimensionLineWidth);
            SendAppSettingUpdate();
        }

        /// <summary>
        /// Same flow for the dimension text size.
        /// </summary>
        private void OnAppDimensionTextSizeChanged()
        {
            AppSettingsParameter.appDimensionTextSize = ValidateTextSize(AppDimensionTextSize);
            SendAppSettingUpdate();
        }

        /// <summary>
        /// Same flow for the rigging line width.
        /// </summary>
        private void OnAppRiggingLineWidthChanged()
        {
            AppSettingsParameter.appRiggingLineWidth = ValidateLineWidth(AppRiggingLineWidth);
            SendAppSettingUpdate();
        }

        /// <summary>
        /// Same flow for the rigging text size, which writes appRiggingTextSize.
        /// </summary>
        private void OnAppRigghingTextSizeChanged()
        {
            AppSettingsParameter.appRiggingTextSize = ValidateTextSize(AppRiggingTextSize);
            SendAppSettingUpdate();
        }

        /// <summary>
        /// Enforces a lower bound only, with no upper limit. For example, 0 or -3 becomes 1, and 48
        /// stays 48.
        /// </summary>
        private int ValidateTextSize(int textSize)
        {
            if (textSize < 1)
            { return 1; }
            else
            { return textSize; }
        }

        /// <summary>
        /// Same lower bound of 1 for line widths. For example, -2 becomes 1, and 5 stays 5.
        /// </summary>
        private int ValidateLineWidth(int lineWidth)
        {
            if (lineWidth < 1)
            { return 1; }
            else
            { return lineWidth; }
        }

        /// <summary>
        /// Returns the live shared instance, not a copy, so the post carries every field set so
        /// far.
        /// </summary>
        private AccountPreferencesAppSettingsParameter GetUpdatedAppSettingsParameter()
        {
            return AppSettingsParameter;
        }

        /// <summary>
        /// Posts the whole record, then passes RequestAppSettingsData as the callback, so a fresh
        /// read follows each post.
        /// </summary>
        private void SendAppSettingUpdate()
        {
            CommLineOut.Instance.PostMenuToServer(URILibrary.AccountPreferencesAppSettings(), GetUpdatedAppSettingsParameter(), () => RequestAppSettingsData());
        }

        private void RequestAppSettingsData()
        {
            // Only sends the request. Nothing in this method changes panel state; values change
            // only when UpdateAppSettings is given a record.
            CommLineOut.Instance.ReceiveDataFromServer(URILibrary.AccountPreferencesAppSettings(), "EditAccountPreferencesAppSettings");
        }

        /// <summary>
        /// Replaces the local record first. The colours are written to their backing fields and
        /// the sizes through plain properties, so loading never triggers a send.
        /// </summary>
        public void UpdateAppSettings(AccountPreferencesAppSettingsParameter appSettingsParameter)
        {
            // {"appClearanceLineColor":"#edb2fc","appClearanceLineWidth":1,"appClearanceTextColor":"#fcb2ff","appClearanceTextSize":1,
            //  "appDimensionLineColor":"#ff0000","appDimensionLineWidth":1,"appDimensionTextColor":"#000000","appDimensionTextSize":1,
            //  "appRiggingLineColor":"#edb2fc","appRiggingLineWidth":1,"appRiggingTextColor":"#fcb2ff","appRiggingTextSize":1}
            AppSettingsParameter = appSettingsParameter;

            // The incoming object itself becomes the shared record, so later posts send it back
            // with only the edited fields changed. The hex strings follow the sample above, such
            // as "#edb2fc". Sizes are copied without ValidateTextSize, so a 0 from the server
            // shows as 0.
            clearanceLineColor = ColorUtil.ColorFromHex(AppSettingsParameter.appClearanceLineColor);
            AppClearanceLineWidth = AppSettingsParameter.appClearanceLineWidth;

           clearanceTextColor = ColorUtil.ColorFromHex(AppSettingsParameter.appClearanceTextColor);
            AppClearanceTextSize = AppSettingsParameter.appClearanceTextSize;

            dimensionLineColor =ColorUtil.ColorFromHex(AppSettingsParameter.appDimensionLineColor);
            AppDimensionLineWidth = AppSettingsParameter.appDimensionLineWidth;

           dimensionTextColor = ColorUtil.ColorFromHex(AppSettingsParameter.appDimensionTextColor);
            AppDimensionTextSize = AppSettingsParameter.appDimensionTextSize;

           riggingLineColor = ColorUtil.ColorFromHex(AppSettingsParameter.appRiggingLineColor);
            AppRiggingLineWidth = AppSettingsParameter.appRiggingLineWidth;

           riggingTextColor = ColorUtil.ColorFromHex(AppSettingsParameter.appRiggingTextColor);
            AppRiggingTextSize = AppSettingsParameter.appRiggingTextSize;
        }


        /// <summary>
        /// Turns server values into editor state. Dropdowns get their option lists before an index
        /// is set, and enums are cast from server ints. If the argument is not an
        /// AccountPreferencesParameter, the cast gives null and the getter substitutes a new
        /// default record.
        /// </summary>
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            Parameter = _abstractParameter as AccountPreferencesParameter;

            //For language, we need to populate the options
            m_Language.UpdateOptions(LanguageOptions);
            // IndexOf is exact and case-sensitive, and it returns -1 when there is no match.
            // Math.Max turns -1 into 0, so an unknown language shows "English".
            int index = LanguageOptions.IndexOf(Parameter.language);
            m_Language.LinkedSetInputField(Math.Max(index, 0));

            // A plain cast. An int outside 0–1 becomes an unnamed UnitsEnum value rather than an
            // error.
            Units = (UnitsEnum)Parameter.units;

            m_DateFormat.UpdateOptions(dateFormatOptions);
            // Maps the server format string to a label position. For example, "yyyy/M/d" gives
            // index 2, and any unrecognised string falls back to index 0, "Month/Day/Year".
            switch (Parameter.dateFormat)
            {
                case "M/d/yyyy":
                    index = dateFormatOptions.IndexOf("Month/Day/Year");
                    break;
                case "d/M/yyyy":
                    index = dateFormatOptions.IndexOf("Day/Month/Year");
                    break;
                case "yyyy/M/d":
                    index = dateFormatOptions.IndexOf("Year/Month/Day");
                    break;
                default:
                    index = dateFormatOptions.IndexOf("Month/Day/Year");
                    break;
            }
            m_DateFormat.LinkedSetInputField(index);

            m_NumberFormat.UpdateOptions(numberFormatOptions);
            // The server code is used directly as the option index. Unlike language, it is not
            // clamped.
            m_NumberFormat.LinkedSetInputField(Parameter.numberFormat);
            LiftPlanIsPublic = Parameter.isPublic;

            Ground = (GroundEnums)Parameter.ground;
            Sky = (SkyEnums)Parameter.sky;

            ShowShadows = Parameter.showShadows;
            ShowAxes = Parameter.showXYZAxes;
            ShowGrid = Parameter.showGrid;
            ShowGridLabels = Parameter.showGridLabels;
            ShowJobsiteOriginXZ = Parameter.showJobsiteOriginXZ;
            ShowJobsiteOriginY = Parameter.showJobsiteOriginY;

            DimensionMode = (DimensionModeEnums)Parameter.dimensionMode;
            Increment = Parameter.increment;

            CarrierClearance = Parameter.carrierClearance;
            BoomClearance = Parameter.boomClearance;
            RiggingClearance = Parameter.riggingClearance;
            HookClearance = Parameter.hookClearance;
            ShowSearchDetails = Parameter.showSearchDetails;

            // Server code 3, for example, becomes Low through ReceivePrintResolution, and the cast
            // restores the enum.
            PrintResolution = (PrintResolutionEnums)ReceivePrintResolution(Parameter.printResolution);
            // A bool true shows as Yes and false as No.
            DimensionZoom = Parameter.dimensionZoom ? YesNoEnums.Yes : YesNoEnums.No;
            DimensionBackground = Parameter.dimensionBackground ? YesNoEnums.Yes : YesNoEnums.No;
        }

        /// <summary>
        /// Maps a server code to the local enum number: 0 becomes Medium (1), 1 becomes High (2), 2
        /// becomes Highest (3), and 3 becomes Low (0). Any other code falls back to Medium.
        /// </summary>
        int ReceivePrintResolution(int index) {
            switch( index ) {
                case 0:
                    return (int)PrintResolutionEnums.Medium;
                case 1:
                    return (int)PrintResolutionEnums.High;
                case 2:
                    return (int)PrintResolutionEnums.Highest;
                case 3:
                    return (int)PrintResolutionEnums.Low;
            }
            return (int)PrintResolutionEnums.Medium;
        }

        /// <summary>
        /// Inverse of ReceivePrintResolution, so a value round-trips. For example, server code 3
        /// becomes Low, which is sent back as 3. The fallback 0 is Medium's code and is reached
        /// only by unnamed enum values.
        /// </summary>
        int SendPrintResolution() {
            switch( PrintResolution ) {
                case PrintResolutionEnums.Low:
                    return 3;
                case PrintResolutionEnums.Medium:
                    return 0;
                case PrintResolutionEnums.High:
                    return 1;
                case PrintResolutionEnums.Highest:
                    return 2;
            }
            return 0;
        }



        /// <summary>
        /// Endpoint for the general preferences, separate from the AccountPreferencesAppSettings
        /// endpoint used for sizes and colours.
        /// </summary>
        public override string GetURI()
        {
            return URILibrary.AccountPreferences();
        }

        public override string GetCommandName() => "AccountPreferencesCommand";

        /// <summary>
        /// Writes each general preference into the same Parameter instance and returns it. Fields
        /// not assigned here keep whatever the last UpdateMenu stored.
        /// </summary>
        public override AbstractParameter GetUpdatedParameter()
        {
            // Language must be a valid index into LanguageOptions at this point, or the indexer
            // throws.
            Parameter.language = LanguageOptions[Language];
            Parameter.units = (int)Units;
            // Sends the server format string, such as "M/d/yyyy", at the same position as in dateFormatOptions.
            Parameter.dateFormat = new[] { "M/d/yyyy", "d/M/yyyy", "yyyy/M/d" }[DateFormat];
            Parameter.numberFormat = NumberFormat;
            Parameter.isPublic = LiftPlanIsPublic;

            Parameter.ground = (int)Ground;
            Parameter.sky = (int)Sky;
            Parameter.showShadows = ShowShadows;
            Parameter.showXYZAxes = ShowAxes;
            Parameter.showGrid = ShowGrid;
            Parameter.showGridLabels = ShowGridLabels;
            Parameter.showJobsiteOriginXZ = ShowJobsiteOriginXZ;
            Parameter.showJobsiteOriginY = ShowJobsiteOriginY;

            Parameter.dimensionMode = (int)DimensionMode;
            Parameter.increment =  Increment;
            Parameter.carrierClearance = CarrierClearance;
            Parameter.boomClearance = BoomClearance;
            Parameter.riggingClearance = RiggingClearance;
            Parameter.hookClearance = HookClearance;
            Parameter.showSearchDetails = ShowSearchDetails;

            // Converts the local enum back to the server code, for example High to 1.
            Parameter.printResolution = SendPrintResolution();
            // Yes becomes true and No becomes false, which mirrors UpdateMenu.
            Parameter.dimensionZoom = DimensionZoom == YesNoEnums.Yes ? true : false;
            Parameter.dimensionBackground = DimensionBackground == YesNoEnums.Yes ? true : false;
            return Parameter;
        }

    }

}
