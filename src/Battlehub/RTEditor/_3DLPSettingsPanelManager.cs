/*
 * Presents an editor panel for scene, rendering, grid and annotation settings, and routes each
 * edit to one of three stores. Anti-aliasing, texture quality, grid snapping, snap increment and
 * grid thickness live in PlayerPrefsUtil, and their getters read them back on every call. Scene
 * and display values go to WebCallsUtil.SettingsEdited one key at a time. Annotation colors,
 * widths and sizes are written into one shared AppSettingsParameter that is posted whole through
 * CommLineOut. Init binds the editors, loads current values from SettingsManager, and then
 * requests the app settings from the server.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;
using NovaEditors;
using Battlehub.Utils;
using TalraRix.UnityUtilities.Runtime;

namespace Battlehub.RTEditor
{
    /// <summary>
    /// Most overrides below call their base version first and then add this panel's work;
    /// UpdateMenu, SendServerUpdates and the URI, command and parameter getters do not call base.
    /// </summary>
    public class _3DLPSettingsPanelManager : NetworkedPanelManager
    {
        /// <summary>
        /// Shared parameter that the width, size and color handlers mutate and post. Only the
        /// AppSettingsParameter property touches it, and that property creates it on first read.
        /// </summary>
        private AppSettingsParameter appSettings;

        /// <summary>
        /// InitInspectors overwrites every serialized editor reference below, except
        /// m_UnitOfMeasurement, with the result of FindPropertyEditor, so the Inspector assignment
        /// matters only for the unit dropdown.
        /// </summary>
        [Header("Scene Section")]
        [SerializeField] private DropDownEditor m_UnitOfMeasurement;
        private int unitOfMeasurement;

        [SerializeField] private EnumEditor m_Ground;
        private TerrainHandler.TerrainTypes ground;

        [SerializeField] private EnumEditor m_Sky;
        private SkyboxHandler.Skyboxes sky;

        [SerializeField] private EnumEditor m_FontSize;
        private FontSizeEnums fontSize;

        [SerializeField] private FloatEditor m_Increment;
        private float increment;

        [SerializeField] private ColorEditor m_TextColor;
        private Color textColor;

        [SerializeField] private BoolEditor m_ShowGrid;
        private bool showGrid;

        [SerializeField] private BoolEditor m_ShowGridLabels;
        private bool showGridLabels;

        [SerializeField] private FloatEditor m_GridSpacing;
        private float gridSpacing;

        [SerializeField] private BoolEditor m_ShowXYZAxisLabel;
        private bool showXYZAxisLabel;

        [SerializeField] private BoolEditor m_ShowJobsiteOrigin;
        private bool showJobsiteOrigin;

        [SerializeField] private BoolEditor m_ShowJobsiteYOrigin;
        private bool showJobsiteYOrigin;

        [SerializeField] private EnumEditor m_AntiAliasing;
        /// <summary>
        /// Written by the AntiAliasing setter, but the getter reads PlayerPrefsUtil instead, so
        /// this field does not drive the displayed value.
        /// </summary>
        private Aliasing antiAliasing;

        [SerializeField] private EnumEditor m_TextureQuality;
        /// <summary>
        /// Written by the TextureQuality setter, but the getter reads PlayerPrefsUtil, so this
        /// field does not drive the displayed value.
        /// </summary>
        private TextureSettings textureQuality;

        [SerializeField] private BoolEditor m_ShowShadows;
        private bool showShadows;

        [Header("Grid Snapping")]
        [SerializeField] private BoolEditor m_GridSnapping;
        /// <summary>
        /// Fallback for the PlayerPrefs read in GridSnapping. The setter updates it as well, so
        /// after a set the fallback matches the last value set in this session.
        /// </summary>
        private bool gridSnapping = true;

        [SerializeField] private FloatEditor m_SnapIncrement;
        /// <summary>
        /// Fallback of 0.5 for the PlayerPrefs read in SnapIncrement; it tracks later sets the same
        /// way gridSnapping does.
        /// </summary>
        private float snapIncrement = 0.5f;

        [SerializeField] private IntEditor m_GridThickness;
        /// <summary>
        /// Fallback of 10 for the PlayerPrefs read in GridThickness. The GridThickness setter never
        /// writes this field, so it stays 10.
        /// </summary>
        private int gridThickness = 10;

        [Header("Customizations Section")]
        [SerializeField] private EnumEditor m_DimensionMode;
        private DimensionModeEnums dimensionMode;

        [SerializeField] private EnumEditor m_DimensionZoom;
        private DimensionZoomEnums dimensionZoom;

        [SerializeField] private EnumEditor m_DimensionBackgrounds;
        private DimensionBackgroundsEnums dimensionBackgrounds;

        [SerializeField] private ColorEditor m_DimensionLineColor;
        /// <summary>
        /// The six annotation colors are kept as Unity Colors here, and their property setters turn
        /// each one into "#RRGGBB" text inside AppSettingsParameter.
        /// </summary>
        private Color appDimensionLineColor;

        [SerializeField] private ColorEditor m_DimensionTextColor;
        private Color appDimensionTextColor;

        [SerializeField] private ColorEditor m_ClearanceLineColor;
        private Color appClearanceLineColor;

        [SerializeField] private ColorEditor m_ClearenceTextColor;
        private Color appClearanceTextColor;

        [SerializeField] private ColorEditor m_RiggingLineColor;
        private Color appRiggingLineColor;

        [SerializeField] private ColorEditor m_RiggingTextColor;
        private Color appRiggingTextColor;

        /// <summary>
        /// Widths and sizes are plain backing fields. The clamp to at least 1 happens only in the
        /// end-edit handlers, on the value copied into AppSettingsParameter.
        /// </summary>
        [SerializeField] private IntEditor m_DimensionLineWidth;
        private int appDimensionLineWidth;

        [SerializeField] private IntEditor m_DimensionTextSize;
        private int appDimensionTextSize;

        [SerializeField] private IntEditor m_ClearanceLineWidth;
        private int appClearanceLineWidth;

        [SerializeField] private IntEditor m_ClearanceTextSize;
        private int appClearanceTextSize;

        [SerializeField] private IntEditor m_RiggingLineWidth;
        private int appRiggingLineWidth;

        [SerializeField] private IntEditor m_RiggingTextSize;
        private int appRiggingTextSize;


        [Header("Menu Sections")]
        [SerializeField] private GameObject sceneSettings;
        [SerializeField] private GameObject customizationsSettings;

        public static float TextSizeScale = 3;
        public static float LineWidthScale = 20;

        /// <summary>
        /// The getter never returns null: a missing parameter is replaced by a new empty one.
        /// Setting null therefore makes the next read build a fresh empty parameter, which drops
        /// any handler edits made to the previous one.
        /// </summary>
        public AppSettingsParameter AppSettingsParameter
        {
            get
            {
                if (appSettings == null)
                {
                    appSettings = new AppSettingsParameter();
                }
                return appSettings;
            }

            set { appSettings = value; }
        }

        /// <summary>
        /// The getter reads SettingsManager.Instance.CurrentUnits rather than a local field, and
        /// the setter stores nothing locally. The setter clears UpdatedSinceLastPost on the first
        /// TopAndBottomBar found in the scene and sends the number as text, so a value of 1 sends
        /// ("Units", "1").
        /// </summary>
        public int UnitOfMeasurement
        {
            get { return (int)SettingsManager.Instance.CurrentUnits; }
            set
            {
                FindAnyObjectByType<TopAndBottomBar>().UpdatedSinceLastPost = false;
                WebCallsUtil.SettingsEdited("Units", value.ToString());
            }
        }
        public TerrainHandler.TerrainTypes Ground { get { return ground; } set { ground = value; } }

        public SkyboxHandler.Skyboxes Sky { get { return sky; } set { sky = value; } }
        public FontSizeEnums FontSize { get { return fontSize; } set { fontSize = value; } }
        public float Increment { get { return increment; } set { increment = value; } }
        /// <summary>
        /// Setting the color also runs SetTextColor. That call sends the color when
        /// UpdateEditorValues loads it as well as when the user picks it, subject to the
        /// "selectcolor" check.
        /// </summary>
        public Color TextColor
        {
            get { return textColor; }
            set
            {
                textColor = value;
                SetTextColor();
            }
        }
        public bool ShowGrid { get { return showGrid; } set { showGrid = value; } }

        public bool ShowGridLabels { get { return showGridLabels; } set { showGridLabels = value; } }
        public float GridSpacing { get { return gridSpacing; } set { gridSpacing = value; } }
        public bool ShowXYZAxisLabel { get { return showXYZAxisLabel; } set { showXYZAxisLabel = value; } }
        public bool ShowJobsiteOrigin { get { return showJobsiteOrigin; } set { showJobsiteOrigin = value; } }
        public bool ShowJobsiteYOrigin { get { return showJobsiteYOrigin; } set { showJobsiteYOrigin = value; } }
        /// <summary>
        /// Persisted under "AntiAliasing". The getter returns the stored int cast back to Aliasing
        /// and falls back to HIGH (8) when nothing is stored. In this class the value reaches
        /// QualitySettings only in OnAntiAliasingChanged.
        /// </summary>
        public Aliasing AntiAliasing
        {
            get
            {
                return (Aliasing)PlayerPrefsUtil.GetInt("AntiAliasing", (int)Aliasing.HIGH);
            }
            set
            {
                antiAliasing = value;
                PlayerPrefsUtil.SetInt("AntiAliasing", (int)value);
            }
        }

        /// <summary>
        /// Same persistence pattern under the key "TextureQuality", falling back to HIGH (0) when
        /// nothing is stored.
        /// </summary>
        public TextureSettings TextureQuality
        {
            get { return (TextureSettings)PlayerPrefsUtil.GetInt("TextureQuality", (int)TextureSettings.HIGH); }
            set
            {
                textureQuality = value;
                PlayerPrefsUtil.SetInt("TextureQuality", (int)value);
            }
        }

        public bool ShowShadows { get { return showShadows; } set { showShadows = value; } }

        /// <summary>
        /// Stored under "GridSnapping" with the field as fallback. With no stored key the getter
        /// returns true; after setting false, both the stored value and the fallback are false.
        /// </summary>
        public bool GridSnapping { get { return PlayerPrefsUtil.GetBool("GridSnapping", gridSnapping); } set { gridSnapping = value; PlayerPrefsUtil.SetBool("GridSnapping", value); } }

        /// <summary>
        /// No end-edit listener is attached for this property or for GridSnapping, so persistence
        /// relies entirely on this setter being called.
        /// </summary>
        public float SnapIncrement { get { return PlayerPrefsUtil.GetFloat("SnapIncrement", snapIncrement); } set { snapIncrement = value; PlayerPrefsUtil.SetFloat("SnapIncrement", value); } }

        public DimensionModeEnums DimensionMode { get { return dimensionMode; } set { dimensionMode = value; } }
        public DimensionZoomEnums DimensionZoom { get { return dimensionZoom; } set { dimensionZoom = value; } }

        public DimensionBackgroundsEnums DimensionBackgrounds { get { return dimensionBackgrounds; } set { dimensionBackgrounds = value; } }
        /// <summary>
        /// All six annotation colors use this pattern: store the Color, then call the matching Set
        /// method, which writes "#RRGGBB" into the shared parameter and posts it.
        /// UpdateEditorValues and UpdateAppSettings assign these properties too, so loading values
        /// can post when the "selectcolor" object exists.
        /// </summary>
        public Color AppDimensionLineColor
        {
            get
            {
                return appDimensionLineColor;
            }
            set
            {
                appDimensionLineColor = value;
                SetDimensionLineColor();
            }
        }
        public Color AppDimensionTextColor
        {
            get
            {
                return appDimensionTextColor;
            }
            set
            {
                appDimensionTextColor = value;
                SetDimensionTextColor();
            }
        }
        public Color AppClearanceLineColor
        {
            get
            {
                return appClearanceLineColor;
            }
            set
            {
                appClearanceLineColor = value;
                SetClearanceLineColor();
            }
        }
        public Color AppClearanceTextColor
        {
            get
            {
                return appClearanceTextColor;
            }
            set
            {
                appClearanceTextColor = value;
                SetClearanceTextColor();
            }
        }
        public Color AppRiggingLineColor
        {
            get
            {
                return appRiggingLineColor;
            }
            set
            {
                appRiggingLineColor = value;
                SetRiggingLineColor();
            }
        }
        public Color AppRiggingTextColor
        {
            get
            {
                return appRiggingTextColor;
            }
            set
            {
                appRiggingTextColor = value;
                SetRiggingTextColor();
            }
        }

        /// <summary>
        /// UpdateEditorValues reads most scene values from this reference, so Init assigns it from
        /// SettingsManager before calling UpdateEditorValues.
        /// </summary>
        public Settings CurrentSettings { get; set; }

        /// <summary>
        /// Stored under the lowercase key "gridThickness", and the getter falls back to 10.
        /// OnGridThicknessChanged reads it back and applies it to the grid.
        /// </summary>
        public int GridThickness { get { return PlayerPrefsUtil.GetInt("gridThickness", gridThickness); } set { PlayerPrefsUtil.SetInt("gridThickness", value); } }

        public int AppDimensionLineWidth { get { return appDimensionLineWidth; } set { appDimensionLineWidth = value; } }
        public int AppDimensionTextSize { get { return appDimensionTextSize; } set { appDimensionTextSize = value; } }
        public int AppClearanceLineWidth { get { return appClearanceLineWidth; } set { appClearanceLineWidth = value; } }
        public int AppClearanceTextSize { get { return appClearanceTextSize; } set { appClearanceTextSize = value; } }
        public int AppRiggingLineWidth { get { return appRiggingLineWidth; } set { appRiggingLineWidth = value; } }
        public int AppRiggingTextSize { get { return appRiggingTextSize; } set { appRiggingTextSize = value; } }
        public enum UnitEnums { US, Metric };
        public enum PubicLiftPlanEnums { No, Yes };

        /// <summary>
        /// Each member's value equals its point size, 5 through 20, so casts convert directly in
        /// both directions. A number outside 5..20 still casts, but it yields an unnamed enum
        /// value.
        /// </summary>
        public enum FontSizeEnums
        {
            _5 = 5,
            _6 = 6,
            _7 = 7,
            _8 = 8,
            _9 = 9,
            _10 = 10,
            _11 = 11,
            _12 = 12,
            _13 = 13,
            _14 = 14,
            _15 = 15,
            _16 = 16,
            _17 = 17,
            _18 = 18,
            _19 = 19,
            _20 = 20,
        };
        /// <summary>
        /// These values are passed unchanged to QualitySettings.antiAliasing, which takes a
        /// multisample count; NONE gives 0 and HIGH gives 8.
        /// </summary>
        public enum Aliasing
        {
            NONE = 0,
            LOW = 2,
            MEDIUM = 2,
            HIGH = 8,
        };
        /// <summary>
        /// Stored and read back as the int value under "TextureQuality". HIGH is 0, which is also
        /// the fallback when nothing is stored.
        /// </summary>
        public enum TextureSettings
        {
            LOWEST = 3,
            LOW = 3,
            MEDIUM = 1,
            HIGH = 0
        };

        /// <summary>
        /// Exchanged with the server as its index, Always_on_Top 0 and Obscured 1, and cast back
        /// from CurrentSettings.DimensionMode.
        /// </summary>
        public enum DimensionModeEnums
        {
            Always_on_Top, Obscured
        }

        /// <summary>
        /// Shown as No/Yes but exchanged as a bool: Yes maps to true both when loading in
        /// UpdateEditorValues and when sending in OnDimensionZoomChanged.
        /// </summary>
        public enum DimensionZoomEnums
        {
            No, Yes
        }

        /// <summary>
        /// Same No/Yes to bool mapping, against the server field DimensionBackground.
        /// </summary>
        public enum DimensionBackgroundsEnums
        {
            No, Yes
        }

        /// <summary>
        /// Each `as` cast yields null if FindPropertyEditor finds nothing or returns a different
        /// editor type. SetupInputFieldListeners later dereferences most of these fields, so each
        /// lookup needs a matching property editor.
        /// </summary>
        public override void InitInspectors()
        {
            base.InitInspectors();
            m_Ground = FindPropertyEditor(nameof(Ground)) as EnumEditor;
            m_Sky = FindPropertyEditor(nameof(Sky)) as EnumEditor;
            m_FontSize = FindPropertyEditor(nameof(FontSize)) as EnumEditor;
            m_Increment = FindPropertyEditor(nameof(Increment)) as FloatEditor;
            m_TextColor = FindPropertyEditor(nameof(TextColor)) as ColorEditor;
            m_ShowGrid = FindPropertyEditor(nameof(ShowGrid)) as BoolEditor;
            m_ShowGridLabels = FindPropertyEditor(nameof(ShowGridLabels)) as BoolEditor;
            m_GridSpacing = FindPropertyEditor(nameof(GridSpacing)) as FloatEditor;
            m_GridThickness = FindPropertyEditor(nameof(GridThickness)) as IntEditor;
            m_ShowXYZAxisLabel = FindPropertyEditor(nameof(ShowXYZAxisLabel)) as BoolEditor;
            m_ShowJobsiteOrigin = FindPropertyEditor(nameof(ShowJobsiteOrigin)) as BoolEditor;
            m_AntiAliasing = FindPropertyEditor(nameof(AntiAliasing)) as EnumEditor;
            m_TextureQuality = FindPropertyEditor(nameof(_3DLPSettingsPanelManager.TextureQuality)) as EnumEditor;
            m_ShowJobsiteYOrigin = FindPropertyEditor(nameof(ShowJobsiteYOrigin)) as BoolEditor;
            m_ShowShadows = FindPropertyEditor(nameof(ShowShadows)) as BoolEditor;
            m_GridSnapping = FindPropertyEditor(nameof(GridSnapping)) as BoolEditor;
            m_SnapIncrement = FindPropertyEditor(nameof(SnapIncrement)) as FloatEditor;
            m_DimensionMode = FindPropertyEditor(nameof(DimensionMode)) as EnumEditor;
            m_DimensionZoom = FindPropertyEditor(nameof(DimensionZoom)) as EnumEditor;
            m_DimensionBackgrounds = FindPropertyEditor(nameof(DimensionBackgrounds)) as EnumEditor;
            // These lookups use literal keys rather than nameof, so a compiler-checked rename will
            // not reach them.
            m_DimensionLineColor = FindPropertyEditor("DimensionLineColor") as ColorEditor;
            m_DimensionTextColor = FindPropertyEditor("DimensionTextColor") as ColorEditor;
            m_ClearanceLineColor = FindPropertyEditor("ClearanceLineColor") as ColorEditor;
            m_ClearenceTextColor = FindPropertyEditor("ClearenceTextColor") as ColorEditor;
            m_RiggingLineColor = FindPropertyEditor("RiggingLineColor") as ColorEditor;
            m_RiggingTextColor = FindPropertyEditor("RiggingTextColor") as ColorEditor;
            m_DimensionLineWidth = FindPropertyEditor("DimensionLineWidth") as IntEditor;
            m_DimensionTextSize = FindPropertyEditor("DimensionTextSize") as IntEditor;
            m_ClearanceLineWidth = FindPropertyEditor("ClearanceLineWidth") as IntEditor;
            m_ClearanceTextSize = FindPropertyEditor("ClearanceTextSize") as IntEditor;
            m_RiggingLineWidth = FindPropertyEditor("RiggingLineWidth") as IntEditor;
            m_RiggingTextSize = FindPropertyEditor("RiggingTextSize") as IntEditor;
        }

        /// <summary>
        /// Binds each editor to a property of this instance, passing a localization key and a
        /// fallback label. The Strong.PropertyInfo lambdas are checked at compile time, so property
        /// renames carry through them.
        /// </summary>
        public override void CreateProperties()
        {
            base.CreateProperties();
            // This alias is the same object as `this`; the two snapping bindings pass it, and the
            // rest pass `this` directly.
            _3DLPSettingsPanelManager settingsPanelManager = this;
            BHPropertyUtil.CreateProperty(m_UnitOfMeasurement, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.UnitOfMeasurement), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_Unit", "System of Measurement");
            BHPropertyUtil.CreateProperty(m_Ground, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.Ground), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_Ground", "Ground: ");
            BHPropertyUtil.CreateProperty(m_Sky, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.Sky), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_Sky", "Sky: ");
            BHPropertyUtil.CreateProperty(m_FontSize, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.FontSize), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_FontSize", "Font Size: ");
            BHPropertyUtil.CreateProperty(m_Increment, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.Increment), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_Increment", "Increment: ");
            BHPropertyUtil.CreateProperty(m_TextColor, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.TextColor), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_TextColor", "Text Color: ");
            BHPropertyUtil.CreateProperty(m_ShowGrid, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.ShowGrid), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_ShowGrid", "Show Grid: ");
            BHPropertyUtil.CreateProperty(m_ShowGridLabels, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.ShowGridLabels), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_ShowGridLabels", "Show Grid Labels: ");
            BHPropertyUtil.CreateProperty(m_GridSpacing, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.GridSpacing), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_GridSpacing", "Grid Spacing: ");
            BHPropertyUtil.CreateProperty(m_ShowXYZAxisLabel, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.ShowXYZAxisLabel), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_ShowXYZAxisLabel", "Show XYZ Axis Label: ");
            BHPropertyUtil.CreateProperty(m_ShowJobsiteOrigin, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.ShowJobsiteOrigin), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_ShowJobsiteOrigin", "Show Jobsite Origin: ");
            BHPropertyUtil.CreateProperty(m_ShowJobsiteYOrigin, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.ShowJobsiteYOrigin), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_ShowJobsiteYOrigin", "Show Jobsite Y Origin: ");
            BHPropertyUtil.CreateProperty(m_AntiAliasing, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.AntiAliasing), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_AntiAliasing", "AntiAliasing: ");
            BHPropertyUtil.CreateProperty(m_TextureQuality, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.TextureQuality), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_TextureQuality", "TextureQuality: ");
            BHPropertyUtil.CreateProperty(m_ShowShadows, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.ShowShadows), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_ShowShadows", "Show Shadows: ");
            BHPropertyUtil.CreateProperty(m_GridSnapping, settingsPanelManager, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.GridSnapping), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_GridSnapping", "Grid Snapping:");
            BHPropertyUtil.CreateProperty(m_SnapIncrement, settingsPanelManager, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.SnapIncrement), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_SnapIncrement", "Snap Increment:");
            BHPropertyUtil.CreateProperty(m_DimensionMode, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.DimensionMode), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_DimensionMode", "Dimension Mode: ");
            BHPropertyUtil.CreateProperty(m_DimensionZoom, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.DimensionZoom), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_DimensionZoom", "Dimension Zoom: ");
            BHPropertyUtil.CreateProperty(m_DimensionBackgrounds, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.DimensionBackgrounds), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_DimensionBackgrounds", "Dimension Backgrounds: ");
            BHPropertyUtil.CreateProperty(m_DimensionLineColor, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.AppDimensionLineColor), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_DimensionLineColor", "Dimension Line Color: ");
            BHPropertyUtil.CreateProperty(m_DimensionTextColor, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.AppDimensionTextColor), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_DimensionTextColor", "Dimension Text Color: ");
            BHPropertyUtil.CreateProperty(m_ClearanceLineColor, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.AppClearanceLineColor), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_ClearanceLineColor", "Clearance Line Color: ");
            BHPropertyUtil.CreateProperty(m_ClearenceTextColor, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.AppClearanceTextColor), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_ClearanceTextColor", "Clearence Text Color: ");
            BHPropertyUtil.CreateProperty(m_RiggingLineColor, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.AppRiggingLineColor), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_RiggingLineColor", "Rigging Line Color: ");
            BHPropertyUtil.CreateProperty(m_RiggingTextColor, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.AppRiggingTextColor), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_RiggingTextColor", "Rigging Text Color: ");
            BHPropertyUtil.CreateProperty(m_GridThickness, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.GridThickness), m_localization, "ID_RTEditor__3DLPSettingsPanelManager__3DLPSettingsPanelManager", "GridThickness: ");
            BHPropertyUtil.CreateProperty(m_DimensionLineWidth, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.AppDimensionLineWidth), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_AppDimensionLineWidth", "Dimension Line Width: ");
            BHPropertyUtil.CreateProperty(m_DimensionTextSize, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.AppDimensionTextSize), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_AppDimensionTextSize", "Dimension Text Size: ");
            BHPropertyUtil.CreateProperty(m_ClearanceLineWidth, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.AppClearanceLineWidth), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_AppClearanceLineWidth", "Clearance Line Width: ");
            BHPropertyUtil.CreateProperty(m_ClearanceTextSize, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.AppClearanceTextSize), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_AppClearanceTextSize", "Clearance Text Size: ");
            BHPropertyUtil.CreateProperty(m_RiggingLineWidth, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.AppRiggingLineWidth), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_AppRiggingLineWidth", "Rigging Line Width: ");
            BHPropertyUtil.CreateProperty(m_RiggingTextSize, this, Strong.PropertyInfo((_3DLPSettingsPanelManager x) => x.AppRiggingTextSize), m_localization, "ID_RTEditor_3DLPSettingsPanelManager_AppRiggingTextSize", "Rigging Text Size: ");
        }

        /// <summary>
        /// Repeats the first two view-mode steps of Init: it sets the menu state to View and sends
        /// the JSON text {"ViewMode":0}, since 0.ToString() yields "0".
        /// </summary>
        public void SetUserMode()
        {
            WebCallsUtil.SetMenuState(EUserModes.View);
            IXTELIXSingleton<CommLineIn>.Instance.SetViewMode("{\"ViewMode\":" + 0.ToString() + "}");
        }

        /// <summary>
        /// The steps depend on their order. The dropdown gets its options before CreateProperties
        /// binds it, CurrentSettings is taken before UpdateEditorValues reads it, and the server
        /// request comes last, after the panel already shows the locally known values.
        /// </summary>
        public override void Init()
        {
            base.Init();

            // Index 0 is "Imperial" and index 1 is "Metric", the same order as UnitEnums US and
            // Metric.
            m_UnitOfMeasurement.UpdateOptions(new List<string> { "Imperial", "Metric" });

            WebCallsUtil.SetMenuState(EUserModes.View);
            IXTELIXSingleton<CommLineIn>.Instance.SetViewMode("{\"ViewMode\":" + 0.ToString() + "}");
            CurrentSettings = SettingsManager.Instance.CurrentSettings;

            CreateProperties();

            SetupInputFieldListeners();

            ClearPanel();
            UpdateEditorValues();
            // A static event keeps a reference to this panel until the handler is removed, which
            // OnDestroy does.
            TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;

            // In the GalraTix sub-app, the scene and customization sections are hidden, but
            // their properties and listeners are still set up above.
            if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._GalraTix)
            {
                sceneSettings.SetActive(false);
                customizationsSettings.SetActive(false);
            }
            // Requests data with the same URI and command name that GetURI and GetCommandName
            // report.
            IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.AppSettings(), GetCommandName(), null);
        }

        public void OnDestroy()
        {
            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
        }

        public override void ClearPanel()
        {
            base.ClearPanel();
        }

        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {
            base.UpdatePanel(_objectDataDisplay);

        }

        /// <summary>
        /// Replaces the shared parameter and mirrors its fields into the properties. When
        /// "selectcolor" exists, each color assignment rewrites that field of the new parameter as
        /// "#RRGGBB" and posts it, so one call can post up to six times. Widths and sizes are
        /// copied without clamping or posting.
        /// </summary>
        public void UpdateAppSettings(AppSettingsParameter appSettingsParameter)
        {
            AppSettingsParameter = appSettingsParameter;
            AppClearanceLineColor = ColorUtil.ColorFromHex(AppSettingsParameter.appClearanceLineColor);
            AppClearanceLineWidth = AppSettingsParameter.appClearanceLineWidth;
            AppClearanceTextColor = ColorUtil.ColorFromHex(AppSettingsParameter.appClearanceTextColor);
            AppClearanceTextSize = AppSettingsParameter.appClearanceTextSize;
            AppDimensionLineColor = ColorUtil.ColorFromHex(AppSettingsParameter.appDimensionLineColor);
            AppDimensionLineWidth = AppSettingsParameter.appDimensionLineWidth;
            AppDimensionTextColor = ColorUtil.ColorFromHex(AppSettingsParameter.appDimensionTextColor);
            AppDimensionTextSize = AppSettingsParameter.appDimensionTextSize;
            AppRiggingLineColor = ColorUtil.ColorFromHex(AppSettingsParameter.appRiggingLineColor);
            AppRiggingLineWidth = AppSettingsParameter.appRiggingLineWidth;
            AppRiggingTextColor = ColorUtil.ColorFromHex(AppSettingsParameter.appRiggingTextColor);
            AppRiggingTextSize = AppSettingsParameter.appRiggingTextSize;
        }

        public override void UpdateActiveEditors()
        {
            base.UpdateActiveEditors();
        }

        /// <summary>
        /// Copies scene values from CurrentSettings and annotation values from
        /// SettingsManager.Instance.CurrentAppSettings into the properties; bTransformOnly goes
        /// only to the base call. PlayerPrefs-backed values need no copy here because their getters
        /// read storage directly.
        /// </summary>
        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            base.UpdateEditorValues(bTransformOnly);
            Ground = (TerrainHandler.TerrainTypes)CurrentSettings.Ground;
            Sky = (SkyboxHandler.Skyboxes)CurrentSettings.Sky;
            // Casting through int first means a stored 12 becomes FontSizeEnums._12.
            FontSize = (FontSizeEnums)(int)CurrentSettings.FontSize;
            // This line reads SettingsManager.Instance.CurrentSettings, which is the same object
            // as CurrentSettings only while SettingsManager has not replaced it since Init.
            TextColor = ColorUtil.ColorFromHex(SettingsManager.Instance.CurrentSettings.strFontColor);
            ShowGrid = CurrentSettings.ShowGrid;
            ShowGridLabels = CurrentSettings.ShowGridLabels;
            GridSpacing = CurrentSettings.GridSpacing;
            ShowXYZAxisLabel = CurrentSettings.ShowAxes;
            ShowJobsiteOrigin = CurrentSettings.ShowJobsiteOrigin;
            ShowJobsiteYOrigin = CurrentSettings.ShowJobsiteOriginY;
            DimensionMode = (DimensionModeEnums)CurrentSettings.DimensionMode;
            // A server value of false for DimensionZoomWithCamera becomes DimensionZoomEnums.No.
            DimensionZoom = CurrentSettings.DimensionZoomWithCamera ? DimensionZoomEnums.Yes : DimensionZoomEnums.No;
            DimensionBackgrounds = CurrentSettings.DimensionBackground ? DimensionBackgroundsEnums.Yes : DimensionBackgroundsEnums.No;
            AppDimensionTextColor = ColorUtil.ColorFromHex(SettingsManager.Instance.CurrentAppSettings.appDimensionTextColor);
            AppDimensionLineColor = ColorUtil.ColorFromHex(SettingsManager.Instance.CurrentAppSettings.appDimensionLineColor);
            AppClearanceTextColor = ColorUtil.ColorFromHex(SettingsManager.Instance.CurrentAppSettings.appClearanceTextColor);
            AppClearanceLineColor = ColorUtil.ColorFromHex(SettingsManager.Instance.CurrentAppSettings.appClearanceLineColor);
            AppRiggingTextColor = ColorUtil.ColorFromHex(SettingsManager.Instance.CurrentAppSettings.appRiggingTextColor);
            AppRiggingLineColor = ColorUtil.ColorFromHex(SettingsManager.Instance.CurrentAppSettings.appRiggingLineColor);
            ShowShadows = CurrentSettings.Shadows;
            AppDimensionLineWidth = SettingsManager.Instance.CurrentAppSettings.appDimensionLineWidth;
            AppDimensionTextSize = SettingsManager.Instance.CurrentAppSettings.appDimensionTextSize;
            AppClearanceLineWidth = SettingsManager.Instance.CurrentAppSettings.appClearanceLineWidth;
            AppClearanceTextSize = SettingsManager.Instance.CurrentAppSettings.appClearanceTextSize;
            AppRiggingLineWidth = SettingsManager.Instance.CurrentAppSettings.appRiggingLineWidth;
            AppRiggingTextSize = SettingsManager.Instance.CurrentAppSettings.appRiggingTextSize;
        }

        /// <summary>
        /// Attaches end-edit callbacks by editor transform, using the helper that matches the
        /// control: enum field, input field or toggle. The unit dropdown, text color, six
        /// annotation colors, grid snapping and snap increment get no callback here; their changes
        /// act through property setters.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();
            BHPropertyUtil.OnEndEditListenerToEnumField(m_Ground.transform, OnGroundChanged);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_Sky.transform, OnSkyChanged);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_FontSize.transform, OnFontSizeChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_Increment.transform, OnIncrementChanged);
            BHPropertyUtil.OnEndEditListenerToToggle(m_ShowGrid.transform, OnShowGridChanged);
            BHPropertyUtil.OnEndEditListenerToToggle(m_ShowGridLabels.transform, OnShowGridLabelsChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_GridSpacing.transform, OnGridSpacingChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_GridThickness.transform, OnGridThicknessChanged);
            BHPropertyUtil.OnEndEditListenerToToggle(m_ShowXYZAxisLabel.transform, OnShowXYZAxisLabelChanged);
            BHPropertyUtil.OnEndEditListenerToToggle(m_ShowJobsiteOrigin.transform, OnShowJobsiteOriginChanged);
            BHPropertyUtil.OnEndEditListenerToToggle(m_ShowJobsiteYOrigin.transform, OnShowJobsiteYOriginChanged);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AntiAliasing.transform, OnAntiAliasingChanged);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_TextureQuality.transform, OnTextureQualityChanged);
            BHPropertyUtil.OnEndEditListenerToToggle(m_ShowShadows.transform, OnShowShadowsChanged);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_DimensionMode.transform, OnDimensionModeChanged);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_DimensionZoom.transform, OnDimensionZoomChanged);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_DimensionBackgrounds.transform, OnDimensionBackgroundsChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_DimensionLineWidth.transform, OnDimensionLineWidthChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_DimensionTextSize.transform, OnDimensionTextSizeChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_ClearanceLineWidth.transform, OnClearanceLineWidthChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_ClearanceTextSize.transform, OnClearanceTextSizeChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_RiggingLineWidth.transform, OnRiggingLineWidthChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_RiggingTextSize.transform, OnRiggingTextSizeChanged);
        }

        private void OnPubicLiftPlanChanged()
        {
        }

        /// <summary>
        /// Sends the enum's integer value as text. The keys in these handlers are server field
        /// names and sometimes differ from the property names.
        /// </summary>
        private void OnGroundChanged()
        {
            WebCallsUtil.SettingsEdited("Ground", ((int)Ground).ToString());
        }

        private void OnSkyChanged()
        {
            WebCallsUtil.SettingsEdited("Sky", ((int)Sky).ToString());
        }

        /// <summary>
        /// This sends the integer point size, for example "12", not the member name. Ground, Sky and
        /// DimensionMode send their integer value too.
        /// </summary>
        private void OnFontSizeChanged()
        {
            WebCallsUtil.SettingsEdited("FontSize", ((int)FontSize).ToString());
        }

        private void OnIncrementChanged()
        {
        }

        /// <summary>
        /// bool.ToString() gives "True" or "False", so the server receives those capitalized
        /// strings.
        /// </summary>
        private void OnShowGridChanged()
        {
            WebCallsUtil.SettingsEdited("ShowGrid", ShowGrid.ToString());
        }

        private void OnShowGridLabelsChanged()
        {
            WebCallsUtil.SettingsEdited("ShowGridLabels", ShowGridLabels.ToString());

        }

        /// <summary>
        /// The float is formatted with ToString() and no format provider, so its decimal separator
        /// follows the current culture.
        /// </summary>
        private void OnGridSpacingChanged()
        {
            WebCallsUtil.SettingsEdited("GridSpacing", GridSpacing.ToString());
        }

        /// <summary>
        /// Goes out under "ShowAxes", the same field UpdateEditorValues reads into
        /// ShowXYZAxisLabel.
        /// </summary>
        private void OnShowXYZAxisLabelChanged()
        {
            WebCallsUtil.SettingsEdited("ShowAxes", ShowXYZAxisLabel.ToString());
        }

        private void OnShowJobsiteOriginChanged()
        {
            WebCallsUtil.SettingsEdited("ShowJobsiteOrigin", ShowJobsiteOrigin.ToString());
        }

        /// <summary>
        /// Uses "ShowJobsiteOriginY", the same field UpdateEditorValues reads.
        /// </summary>
        private void OnShowJobsiteYOriginChanged()
        {
            WebCallsUtil.SettingsEdited("ShowJobsiteOriginY", ShowJobsiteYOrigin.ToString());
        }

        /// <summary>
        /// Reads the value back through the PlayerPrefs-backed getter and applies it to Unity's
        /// global quality settings; for example, HIGH sets 8 samples.
        /// </summary>
        private void OnAntiAliasingChanged()
        {
            QualitySettings.antiAliasing = ((int)AntiAliasing);
        }

        private void OnTextureQualityChanged()
        {
        }

        /// <summary>
        /// Uses the key "Shadows", matching CurrentSettings.Shadows read in UpdateEditorValues.
        /// </summary>
        private void OnShowShadowsChanged()
        {
            WebCallsUtil.SettingsEdited("Shadows", ShowShadows.ToString());
        }
        /// <summary>
        /// Sends the index, so Obscured goes out as "1".
        /// </summary>
        private void OnDimensionModeChanged()
        {
            WebCallsUtil.SettingsEdited("DimensionMode", ((int)DimensionMode).ToString());
        }

        /// <summary>
        /// Converts the No/Yes choice back to the stored bool, sending "True" for Yes.
        /// </summary>
        private void OnDimensionZoomChanged()
        {
            WebCallsUtil.SettingsEdited("DimensionZoomWithCamera", (DimensionZoom == DimensionZoomEnums.Yes).ToString());
        }

        private void OnDimensionBackgroundsChanged()
        {
            WebCallsUtil.SettingsEdited("DimensionBackground", (DimensionBackgrounds == DimensionBackgroundsEnums.Yes).ToString());
        }

        /// <summary>
        /// Clamps into the shared parameter, then posts the whole parameter, so edits already made
        /// to its other fields go out as well. For example, typing 0 stores 1 in the parameter
        /// while the AppDimensionLineWidth property still holds 0.
        /// </summary>
        private void OnDimensionLineWidthChanged()
        {
            AppSettingsParameter.appDimensionLineWidth = ValidateLineWidth(AppDimensionLineWidth);
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        /// <summary>
        /// Same clamp-and-post sequence, using ValidateTextSize for the dimension text size.
        /// </summary>
        private void OnDimensionTextSizeChanged()
        {
            AppSettingsParameter.appDimensionTextSize = ValidateTextSize(AppDimensionTextSize);
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        /// <summary>
        /// Same clamp-and-post sequence for the clearance line width.
        /// </summary>
        private void OnClearanceLineWidthChanged()
        {
            AppSettingsParameter.appClearanceLineWidth = ValidateLineWidth(AppClearanceLineWidth);
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        /// <summary>
        /// Same clamp-and-post sequence for the clearance text size.
        /// </summary>
        private void OnClearanceTextSizeChanged()
        {
            AppSettingsParameter.appClearanceTextSize = ValidateTextSize(AppClearanceTextSize);
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        /// <summary>
        /// Same clamp-and-post sequence for the rigging line width.
        /// </summary>
        private void OnRiggingLineWidthChanged()
        {
            AppSettingsParameter.appRiggingLineWidth = ValidateLineWidth(AppRiggingLineWidth);
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        /// <summary>
        /// Same clamp-and-post sequence for the rigging text size.
        /// </summary>
        private void OnRiggingTextSizeChanged()
        {
            AppSettingsParameter.appRiggingTextSize = ValidateTextSize(AppRiggingTextSize);
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        /// <summary>
        /// Raises anything below 1 to 1 and has no upper bound: -5 and 0 both give 1, and 40 stays
        /// 40.
        /// </summary>
        private int ValidateTextSize(int textSize)
        {
            if (textSize < 1)
            {
                return 1;
            }
            else
            {
                return textSize;
            }
        }

        /// <summary>
        /// Same lower bound of 1 and no upper bound: 0 gives 1, and 3 stays 3.
        /// </summary>
        private int ValidateLineWidth(int lineWidth)
        {
            if (lineWidth < 1)
            {
                return 1;
            }
            else
            {
                return lineWidth;
            }
        }

        /// <summary>
        /// Returns the shared instance itself rather than a copy, so the object being posted is the
        /// same one that later handlers keep mutating.
        /// </summary>
        private AppSettingsParameter GetUpdatedAppSettingsParameter()
        {
            return AppSettingsParameter;
        }

        private void OnLowQualityChanged()
        {
        }

        /// <summary>
        /// GameObject.Find only finds active objects, so the send is skipped unless an active
        /// object named "selectcolor" is in the scene. ToHtmlStringRGB drops alpha and gives six
        /// uppercase hex digits, so pure red is sent as "#FF0000" through SettingsEdited rather
        /// than the AppSettings post.
        /// </summary>
        public void SetTextColor()
        {
            if (GameObject.Find("selectcolor") == null)
            {
                return;
            }

            var hexTextColor = "#" + ColorUtility.ToHtmlStringRGB(TextColor);
            WebCallsUtil.SettingsEdited("strFontColor", hexTextColor.ToString());
        }

        /// <summary>
        /// Uses the same "selectcolor" guard as SetTextColor. When the guard passes, it writes the
        /// hex into the shared parameter and posts the whole parameter.
        /// </summary>
        public void SetDimensionLineColor()
        {
            if (GameObject.Find("selectcolor") == null)
            {
                return;
            }
            AppSettingsParameter.appDimensionLineColor = "#" + ColorUtility.ToHtmlStringRGB(AppDimensionLineColor);
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        /// <summary>
        /// Same guard, hex write and post, for the dimension text color.
        /// </summary>
        public void SetDimensionTextColor()
        {
            if (GameObject.Find("selectcolor") == null)
            {
                return;
            }
            AppSettingsParameter.appDimensionTextColor = "#" + ColorUtility.ToHtmlStringRGB(AppDimensionTextColor);

            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        /// <summary>
        /// Same guard, hex write and post, for the clearance line color.
        /// </summary>
        public void SetClearanceLineColor()
        {
            if (GameObject.Find("selectcolor") == null)
            {
                return;
            }
            AppSettingsParameter.appClearanceLineColor = "#" + ColorUtility.ToHtmlStringRGB(AppClearanceLineColor);
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        /// <summary>
        /// Same guard, hex write and post, for the clearance text color.
        /// </summary>
        public void SetClearanceTextColor()
        {
            if (GameObject.Find("selectcolor") == null)
            {
                return;
            }
            AppSettingsParameter.appClearanceTextColor = "#" + ColorUtility.ToHtmlStringRGB(AppClearanceTextColor);
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        /// <summary>
        /// Same guard, hex write and post, for the rigging line color.
        /// </summary>
        public void SetRiggingLineColor()
        {
            if (GameObject.Find("selectcolor") == null)
            {
                return;
            }
            AppSettingsParameter.appRiggingLineColor = "#" + ColorUtility.ToHtmlStringRGB(AppRiggingLineColor);
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        /// <summary>
        /// Same guard, hex write and post, for the rigging text color.
        /// </summary>
        public void SetRiggingTextColor()
        {
            if (GameObject.Find("selectcolor") == null)
            {
                return;
            }
            AppSettingsParameter.appRiggingTextColor = "#" + ColorUtility.ToHtmlStringRGB(AppRiggingTextColor);
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        /// <summary>
        /// Reads GridThickness back from PlayerPrefsUtil, so it applies whatever was stored, or 10
        /// if nothing was stored.
        /// </summary>
        private void OnGridThicknessChanged()
        {
            IXTELIXSingleton<IXTELIXGrid>.Instance.SetGridThickness(GridThickness);
        }

        /// <summary>
        /// Ignores its parameter and only refreshes the localized labels.
        /// </summary>
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            BHPropertyUtil.UpdateLabels();
        }

        /// <summary>
        /// Replaces the dropdown's options with the ten strings "1" to "10", then calls
        /// LinkedSetInputField(6) on the same editor.
        /// </summary>
        private void SetDropDownTextSizeOptions(DropDownEditor dropdownEditor)
        {
            List<string> options = new List<string>() { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" };
            dropdownEditor.UpdateOptions(options);
            dropdownEditor.LinkedSetInputField(6);
        }

        /// <summary>
        /// Replaces the options with the strings "0.1" to "1.0" in steps of 0.1, then calls
        /// LinkedSetInputField(2).
        /// </summary>
        private void SetDropDownLineWidthOptions(DropDownEditor dropdownEditor)
        {
            List<string> options = new List<string>()
            {
                "0.1",
                "0.2",
                "0.3",
                "0.4",
                "0.5",
                "0.6",
                "0.7",
                "0.8",
                "0.9",
                "1.0"
            };
            dropdownEditor.UpdateOptions(options);
            dropdownEditor.LinkedSetInputField(2);
        }

        /// <summary>
        /// Empty: this panel sends each change from its own handler or setter as it happens, not in
        /// a batch here.
        /// </summary>
        public override void SendServerUpdates()
        {
        }

        /// <summary>
        /// The same URI is used for the request in Init and for every AppSettingsParameter post.
        /// </summary>
        public override string GetURI()
        {
            return URILibrary.AppSettings();
        }

        /// <summary>
        /// Matches the command name that Init passes with its request.
        /// </summary>
        public override string GetCommandName()
        {
            return "AppSettings";
        }

        /// <summary>
        /// Hands out the shared parameter itself, the same object that the handlers mutate and
        /// post.
        /// </summary>
        public override AbstractParameter GetUpdatedParameter()
        {
            return AppSettingsParameter;
        }
    }
}
