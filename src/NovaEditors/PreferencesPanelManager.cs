/*
 * Binds a preferences panel of dropdown, toggle, number and color editors to two server records:
 * account preferences and account app settings. On enable it subscribes to change events, fills
 * the dropdown options and requests both records. Incoming data flows through UpdateMenu or
 * UpdateAppSettings into the editors. Edits to general preferences all go to
 * SendUpdatesAtEndOfFrame, and GetUpdatedParameter turns the editor values back into the shared
 * AccountPreferencesParameter, translating date format and print resolution between server codes
 * and UI indexes. Color, width and size edits instead change the shared
 * AccountPreferencesAppSettingsParameter, post it at once and then re-request the app settings.
 */
using System.Collections.Generic;
using Battlehub.RTEditor;
using NovaSamples.UIControls;
using UnityEngine;
using UnityEngine.UI;

namespace NovaEditors
{
    public class PreferencesPanelManager : Battlehub.RTEditor.NetworkedPanelManager
    {
        #region fields and properties

        /// <summary>
        /// Holds every TextField under this panel, inactive ones included. It is filled in OnEnable
        /// and walked by HideFieldVisuals after each menu refresh.
        /// </summary>
        private TextField[] textFields;
        private AccountPreferencesParameter parameter;

        /// <summary>
        /// Creates an empty parameter on first read, so reads never return null. If UpdateMenu
        /// receives something that is not an AccountPreferencesParameter, the as-cast stores null,
        /// and the next read replaces it with a fresh default object, which is then shown.
        /// </summary>
        private AccountPreferencesParameter Parameter
        {
            get => parameter ?? (parameter = new AccountPreferencesParameter());
            set => parameter = value;
        }

        private AccountPreferencesAppSettingsParameter appSettingsParameter;

        /// <summary>
        /// Created on first read in the same way as Parameter. Each color, width and size handler
        /// writes one field into this shared object and then posts the whole object. Fields not
        /// touched since the last UpdateAppSettings are therefore sent with their last received or
        /// default values.
        /// </summary>
        private AccountPreferencesAppSettingsParameter AppSettingsParameter
        {
            get =>
                appSettingsParameter ?? (appSettingsParameter = new AccountPreferencesAppSettingsParameter());
            set => appSettingsParameter = value;
        }

        #endregion

        #region MonoBehaviour methods

        /// <summary>
        /// Every subscription made here is undone in OnDisable. Without that pairing, disabling and
        /// re-enabling the panel would attach the same handlers again, and every event would run
        /// them twice. Both records are requested on each enable, so the panel refreshes whenever
        /// it is shown.
        /// </summary>
        private void OnEnable()
        {
            textFields = GetComponentsInChildren<TextField>(true);
            CommLineOut.PostToServerComplete += RequestServerUpdate;
            AccountPreferencesAppSettingsCommand.OnSettingsChanged += UpdateAppSettings;
            AccountPreferencesCommand.OnSettingsChanged += UpdateMenu;
            SetupInputFieldListeners();
            RequestServerUpdate();
            RequestAppSettingsData();
            TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;

            // Language, DateFormat and NumberFormat take their options from the fixed lists below.
            // UpdateMenu and GetUpdatedParameter index into those lists, so the option positions
            // matter.
            Language.SetOptions(LanguageOptions);
            Units.SetOptions<UnitsEnum>(true);
            NumberFormat.SetOptions(numberFormatOptions);
            DateFormat.SetOptions(dateFormatOptions);
            Ground.SetOptions<GroundEnums>(true);
            Sky.SetOptions<SkyEnums>(true);
            DimensionMode.SetOptions<DimensionModeEnums>(true);
            PrintResolution.SetOptions<PrintResolutionEnums>(true);
            DimensionZoom.SetOptions<YesNoEnums>(true);
            DimensionBackground.SetOptions<YesNoEnums>(true);
        }

        private void OnDisable()
        {
            AccountPreferencesAppSettingsCommand.OnSettingsChanged -= UpdateAppSettings;
            AccountPreferencesCommand.OnSettingsChanged -= UpdateMenu;
            RemoveInputFieldListeners();
            CommLineOut.PostToServerComplete -= RequestServerUpdate;
            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
        }

        /// <summary>
        /// The general preferences share one handler, SendUpdatesAtEndOfFrame. Each color, width
        /// and size editor gets its own handler, which updates only its own field of the app
        /// settings record.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            Language.ValueChanged += SendUpdatesAtEndOfFrame;
            Units.ValueChanged += SendUpdatesAtEndOfFrame;
            DateFormat.ValueChanged += SendUpdatesAtEndOfFrame;
            NumberFormat.ValueChanged += SendUpdatesAtEndOfFrame;
            LiftPlanIsPublic.ValueChanged += SendUpdatesAtEndOfFrame;

            Ground.ValueChanged += SendUpdatesAtEndOfFrame;
            Sky.ValueChanged += SendUpdatesAtEndOfFrame;
            ShowShadows.ValueChanged += SendUpdatesAtEndOfFrame;
            ShowAxes.ValueChanged += SendUpdatesAtEndOfFrame;
            ShowGrid.ValueChanged += SendUpdatesAtEndOfFrame;
            ShowGridLabels.ValueChanged += SendUpdatesAtEndOfFrame;
            ShowJobsiteOriginXZ.ValueChanged += SendUpdatesAtEndOfFrame;
            ShowJobsiteOriginY.ValueChanged += SendUpdatesAtEndOfFrame;

            Increment.ValueChanged += SendUpdatesAtEndOfFrame;
            CarrierClearance.ValueChanged += SendUpdatesAtEndOfFrame;
            BoomClearance.ValueChanged += SendUpdatesAtEndOfFrame;
            RiggingClearance.ValueChanged += SendUpdatesAtEndOfFrame;
            HookClearance.ValueChanged += SendUpdatesAtEndOfFrame;
            ShowSearchDetails.ValueChanged += SendUpdatesAtEndOfFrame;

            PrintResolution.ValueChanged += SendUpdatesAtEndOfFrame;
            DimensionMode.ValueChanged += SendUpdatesAtEndOfFrame;
            DimensionZoom.ValueChanged += SendUpdatesAtEndOfFrame;
            DimensionBackground.ValueChanged += SendUpdatesAtEndOfFrame;

            DimensionLineColor.ValueChanged += SetDimensionLineColor;
            AppDimensionLineWidth.ValueChanged += OnAppDimensionLineWidthChanged;

            DimensionTextColor.ValueChanged += SetDimensionTextColor;
            AppDimensionTextSize.ValueChanged += OnAppDimensionTextSizeChanged;

            ClearanceLineColor.ValueChanged += SetClearanceLineColor;
            AppClearanceLineWidth.ValueChanged += OnAppClearanceLineWidthChanged;

            ClearanceTextColor.ValueChanged += SetClearanceTextColor;
            AppClearanceTextSize.ValueChanged += OnAppClearanceTextSizeChanged;

            RiggingLineColor.ValueChanged += SetRiggingLineColor;
            AppRiggingLineWidth.ValueChanged += OnAppRiggingLineWidthChanged;

            RiggingTextColor.ValueChanged += SetRiggingTextColor;
            AppRiggingTextSize.ValueChanged += OnAppRiggingTextSizeChanged;
        }

        /// <summary>
        /// Must mirror SetupInputFieldListeners exactly; any handler added there but not removed
        /// here stays attached to its editor after the panel is disabled.
        /// </summary>
        public void RemoveInputFieldListeners()
        {
            Language.ValueChanged -= SendUpdatesAtEndOfFrame;
            Units.ValueChanged -= SendUpdatesAtEndOfFrame;
            DateFormat.ValueChanged -= SendUpdatesAtEndOfFrame;
            NumberFormat.ValueChanged -= SendUpdatesAtEndOfFrame;
            LiftPlanIsPublic.ValueChanged -= SendUpdatesAtEndOfFrame;

            Ground.ValueChanged -= SendUpdatesAtEndOfFrame;
            Sky.ValueChanged -= SendUpdatesAtEndOfFrame;
            ShowShadows.ValueChanged -= SendUpdatesAtEndOfFrame;
            ShowAxes.ValueChanged -= SendUpdatesAtEndOfFrame;
            ShowGrid.ValueChanged -= SendUpdatesAtEndOfFrame;
            ShowGridLabels.ValueChanged -= SendUpdatesAtEndOfFrame;
            ShowJobsiteOriginXZ.ValueChanged -= SendUpdatesAtEndOfFrame;
            ShowJobsiteOriginY.ValueChanged -= SendUpdatesAtEndOfFrame;

            Increment.ValueChanged -= SendUpdatesAtEndOfFrame;
            CarrierClearance.ValueChanged -= SendUpdatesAtEndOfFrame;
            BoomClearance.ValueChanged -= SendUpdatesAtEndOfFrame;
            RiggingClearance.ValueChanged -= SendUpdatesAtEndOfFrame;
            HookClearance.ValueChanged -= SendUpdatesAtEndOfFrame;
            ShowSearchDetails.ValueChanged -= SendUpdatesAtEndOfFrame;

            PrintResolution.ValueChanged -= SendUpdatesAtEndOfFrame;
            DimensionMode.ValueChanged -= SendUpdatesAtEndOfFrame;
            DimensionZoom.ValueChanged -= SendUpdatesAtEndOfFrame;
            DimensionBackground.ValueChanged -= SendUpdatesAtEndOfFrame;

            DimensionLineColor.ValueChanged -= SetDimensionLineColor;
            AppDimensionLineWidth.ValueChanged -= OnAppDimensionLineWidthChanged;

            DimensionTextColor.ValueChanged -= SetDimensionTextColor;
            AppDimensionTextSize.ValueChanged -= OnAppDimensionTextSizeChanged;

            ClearanceLineColor.ValueChanged -= SetClearanceLineColor;
            AppClearanceLineWidth.ValueChanged -= OnAppClearanceLineWidthChanged;

            ClearanceTextColor.ValueChanged -= SetClearanceTextColor;
            AppClearanceTextSize.ValueChanged -= OnAppClearanceTextSizeChanged;

            RiggingLineColor.ValueChanged -= SetRiggingLineColor;
            AppRiggingLineWidth.ValueChanged -= OnAppRiggingLineWidthChanged;

            RiggingTextColor.ValueChanged -= SetRiggingTextColor;
            AppRiggingTextSize.ValueChanged -= OnAppRiggingTextSizeChanged;
        }

        #endregion

        /// <summary>
        /// All of these editors are subscribed in SetupInputFieldListeners, so each one must be
        /// assigned in the inspector.
        /// </summary>
        [HeaderAttribute("Editor Fields")]
        [SerializeField] private DropDownEditor Language;
        [SerializeField] private DropDownEditor Units;
        [SerializeField] private DropDownEditor DateFormat;
        [SerializeField] private DropDownEditor NumberFormat;
        [SerializeField] private BoolEditor LiftPlanIsPublic;
        [SerializeField] private DropDownEditor Ground;
        [SerializeField] private DropDownEditor Sky;
        [SerializeField] private BoolEditor ShowShadows;
        [SerializeField] private BoolEditor ShowAxes;
        [SerializeField] private BoolEditor ShowGrid;
        [SerializeField] private BoolEditor ShowGridLabels;
        [SerializeField] private BoolEditor ShowJobsiteOriginXZ;
        [SerializeField] private BoolEditor ShowJobsiteOriginY;
        [SerializeField] private DropDownEditor DimensionMode;
        [SerializeField] private NumberEditor Increment;
        [SerializeField] private NumberEditor CarrierClearance;
        [SerializeField] private NumberEditor BoomClearance;
        [SerializeField] private NumberEditor RiggingClearance;
        [SerializeField] private NumberEditor HookClearance;
        [SerializeField] private BoolEditor ShowSearchDetails;
        [SerializeField] private DropDownEditor PrintResolution;
        [SerializeField] private DropDownEditor DimensionZoom;
        [SerializeField] private DropDownEditor DimensionBackground;

        [SerializeField] private ColorEditor DimensionLineColor;
        [SerializeField] private NumberEditor AppDimensionLineWidth;
        [SerializeField] private ColorEditor DimensionTextColor;
        [SerializeField] private NumberEditor AppDimensionTextSize;
        [SerializeField] private ColorEditor ClearanceLineColor;
        [SerializeField] private NumberEditor AppClearanceLineWidth;
        [SerializeField] private ColorEditor ClearanceTextColor;
        [SerializeField] private NumberEditor AppClearanceTextSize;
        [SerializeField] private ColorEditor RiggingLineColor;
        [SerializeField] private NumberEditor AppRiggingLineWidth;
        [SerializeField] private ColorEditor RiggingTextColor;
        [SerializeField] private NumberEditor AppRiggingTextSize;

        /// <summary>
        /// UpdateMenu finds the stored language by an exact, case-sensitive string match against
        /// these entries. GetUpdatedParameter sends the selected entry's text back, so changing a
        /// spelling here changes the value that is stored.
        /// </summary>
        private List<string> LanguageOptions = new List<string>()
        {
            "English", "Deutsch", "español", "français", "italiano", "portoghese", "Nihongo", "Zhōngwén"
        };

        /// <summary>
        /// These are display labels only. The server stores date patterns, which UpdateMenu and
        /// GetUpdatedParameter map to and from these exact strings.
        /// </summary>
        private List<string> dateFormatOptions = new List<string>() { "Month/Day/Year", "Day/Month/Year", "Year/Month/Day" };
        /// <summary>
        /// NumberFormat is saved as the selected index, so the entry order is the stored code: 0 is
        /// "10,250.5", 1 is "10.250,5" and 2 is "10 250,5".
        /// </summary>
        private List<string> numberFormatOptions = new List<string>() { "10,250.5", "10.250,5", "10 250,5" };

        #region Server methods

        /// <summary>
        /// Fills every editor from a received preferences record and then hides the text field
        /// visuals. Dropdowns are set by index; for example, dimensionZoom true maps to index 0,
        /// which matches YesNoEnums.Yes.
        /// </summary>
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            Parameter = _abstractParameter as AccountPreferencesParameter;
            // langIndex from the language lookup is reused below for the date format index.
            int langIndex = LanguageOptions.IndexOf(Parameter.language);

            // An unknown stored language is shown as the first option.
            Language.SetValue(Mathf.Max(0, langIndex));
            Units.SetValue(Parameter.units);

            // Server patterns map to positions in dateFormatOptions: "yyyy/M/d" gives 2 and
            // "d/M/yyyy" gives 1. Any other value, including null and "M/d/yyyy", gives 0.
            switch (Parameter.dateFormat)
            {
                case "yyyy/M/d":
                    langIndex = dateFormatOptions.IndexOf("Year/Month/Day");
                    break;
                case "d/M/yyyy":
                    langIndex = dateFormatOptions.IndexOf("Day/Month/Year");
                    break;
                default:
                    langIndex = dateFormatOptions.IndexOf("Month/Day/Year");
                    break;
            }

            DateFormat.SetValue(langIndex);
            NumberFormat.SetValue(Parameter.numberFormat);
            LiftPlanIsPublic.SetValue(Parameter.isPublic);

            Ground.SetValue(Parameter.ground);
            Sky.SetValue(Parameter.sky);

            ShowShadows.SetValue(Parameter.showShadows);
            ShowAxes.SetValue(Parameter.showXYZAxes);
            ShowGrid.SetValue(Parameter.showGrid);
            ShowGridLabels.SetValue(Parameter.showGridLabels);
            ShowJobsiteOriginXZ.SetValue(Parameter.showJobsiteOriginXZ);
            ShowJobsiteOriginY.SetValue(Parameter.showJobsiteOriginY);

            DimensionMode.SetValue(Parameter.dimensionMode);
            Increment.SetValue(Parameter.increment, false);
            CarrierClearance.SetValue(Parameter.carrierClearance, false);
            BoomClearance.SetValue(Parameter.boomClearance, false);
            RiggingClearance.SetValue(Parameter.riggingClearance, false);
            HookClearance.SetValue(Parameter.hookClearance, false);
            ShowSearchDetails.SetValue(Parameter.showSearchDetails);

            PrintResolution.SetValue(ReceivePrintResolution(Parameter.printResolution));

            // Booleans map to the Yes/No dropdown as true to 0 and false to 1; GetUpdatedParameter
            // reverses this mapping.
            DimensionZoom.SetValue(Parameter.dimensionZoom ? 0 : 1);
            DimensionBackground.SetValue(Parameter.dimensionBackground ? 0 : 1);

            // Relies on textFields having been collected in OnEnable.
            HideFieldVisuals();
        }

        /// <summary>
        /// Converts the server's print resolution code into a PrintResolutionEnums value, which is
        /// used as the dropdown index. Code 0 gives Medium (1), 1 gives High (2), 2 gives Highest
        /// (3) and 3 gives Low (0). Any other code falls back to 1, which is Medium.
        /// </summary>
        private int ReceivePrintResolution(int index)
        {
            switch (index)
            {
                case 0:
                    return (int)PrintResolutionEnums.Medium;
                case 1:
                    return (int)PrintResolutionEnums.High;
                case 2:
                    return (int)PrintResolutionEnums.Highest;
                case 3:
                    return (int)PrintResolutionEnums.Low;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Endpoint for the account preferences record; app settings use a separate URI in
        /// SendAppSettingUpdate and RequestAppSettingsData.
        /// </summary>
        public override string GetURI()
        {
            return URILibrary.AccountPreferences();
        }

        /// <summary>
        /// Produced with nameof, so renaming AccountPreferencesCommand keeps this string in step
        /// with the type name.
        /// </summary>
        public override string GetCommandName()
        {
            return nameof(AccountPreferencesCommand);
        }

        /// <summary>
        /// Writes each editor's current value into the shared Parameter object and returns that
        /// same instance. Any field of the record that is not set here keeps the value UpdateMenu
        /// last received.
        /// </summary>
        public override AbstractParameter GetUpdatedParameter()
        {
            // Language is sent as option text (Item2), date format as the stored pattern read by
            // UpdateMenu, while the other dropdowns are sent as index (Item1).
            Parameter.language = Language.GetValue().Item2;
            Parameter.units = Units.GetValue().Item1;
            string dateText = DateFormat.GetValue().Item2;
            // This is the inverse of the switch in UpdateMenu. The label is matched exactly, and
            // anything other than the two named labels is sent as "M/d/yyyy".
            Parameter.dateFormat = dateText == "Day/Month/Year" ? "d/M/yyyy"
                : dateText == "Year/Month/Day" ? "yyyy/M/d" : "M/d/yyyy";
            Parameter.numberFormat = NumberFormat.GetValue().Item1;
            Parameter.isPublic = LiftPlanIsPublic.GetValue();

            Parameter.ground = Ground.GetValue().Item1;
            Parameter.sky = Sky.GetValue().Item1;
            Parameter.showShadows = ShowShadows.GetValue();
            Parameter.showXYZAxes = ShowAxes.GetValue();
            Parameter.showGrid = ShowGrid.GetValue();
            Parameter.showGridLabels = ShowGridLabels.GetValue();
            Parameter.showJobsiteOriginXZ = ShowJobsiteOriginXZ.GetValue();
            Parameter.showJobsiteOriginY = ShowJobsiteOriginY.GetValue();

            Parameter.dimensionMode = DimensionMode.GetValue().Item1;
            Parameter.increment = Increment.GetValue();
            Parameter.carrierClearance = CarrierClearance.GetValue();
            Parameter.boomClearance = BoomClearance.GetValue();
            Parameter.riggingClearance = RiggingClearance.GetValue();
            Parameter.hookClearance = HookClearance.GetValue();
            Parameter.showSearchDetails = ShowSearchDetails.GetValue();
            Parameter.printResolution = SendPrintResolution();
            // Index 0 (Yes) becomes true, and any other index becomes false.
            Parameter.dimensionZoom = DimensionZoom.GetValue().Item1 == 0 ? true : false;
            Parameter.dimensionBackground = DimensionBackground.GetValue().Item1 == 0 ? true : false;

            return Parameter;
        }

        /// <summary>
        /// This is the inverse of ReceivePrintResolution. For example, a dropdown showing High
        /// (enum 2) is sent as code 1, and reading code 1 back yields 2 again. An index outside the
        /// enum is sent as 0, which is the Medium code.
        /// </summary>
        private int SendPrintResolution()
        {
            switch ((PrintResolutionEnums)PrintResolution.GetValue().Item1)
            {
                case PrintResolutionEnums.Low:
                    return 3;
                case PrintResolutionEnums.Medium:
                    return 0;
                case PrintResolutionEnums.High:
                    return 1;
                case PrintResolutionEnums.Highest:
                    return 2;
                default:
                    return 0;
            }
        }

        #region Device Mods

        /// <summary>
        /// Calls HideAllVisuals on each collected field; an empty array does nothing.
        /// </summary>
        private void HideFieldVisuals()
        {
            foreach (TextField t in textFields)
            {
                t.HideAllVisuals();
            }
        }

        #endregion

        #endregion

        #region Enums

        public enum UnitsEnum
        {
            US,
            Metric
        }

        public enum GroundEnums
        {
            None,
            Concrete,
            Asphalt,
            Sand,
            Dirt,
            Grass,
            Water,
            Stone
        }

        /// <summary>
        /// The values jump from 8 to 10, so no member has the value 9.
        /// </summary>
        public enum SkyEnums
        {
            None = 0,
            Blue = 1,
            Sunset = 2,
            Morning = 3,
            Cloudy = 4,
            Hills = 5,
            GreenHills = 6,
            Mountains1 = 7,
            Mountains2 = 8,
            DesertMountains = 10,
            Overcast = 11,
            Afternoon = 12,
            LateAfternoon = 13
        }

        public enum DimensionModeEnums
        {
            AlwaysOnTop,
            Obsurced
        }

        public enum PrintResolutionEnums
        {
            Low,
            Medium,
            High,
            Highest
        }

        /// <summary>
        /// Yes is 0 and No is 1, which is the index convention UpdateMenu and GetUpdatedParameter
        /// use for DimensionZoom and DimensionBackground.
        /// </summary>
        public enum YesNoEnums
        {
            Yes,
            No
        }

        #endregion

        // App Settings updates

        #region Color Setters

        // Dimension colors
        public void SetDimensionLineColor()
        {
            // Nothing is recorded or sent unless a NovaColorPicker exists in the scene. The color
            // is stored as "#" plus six hex digits with no alpha; for example, pure red becomes
            // "#FF0000". The other color setters follow the same steps for their own fields.
            if (FindFirstObjectByType<NovaColorPicker>() == null) return;
            AppSettingsParameter.appDimensionLineColor = "#" + ColorUtility.ToHtmlStringRGB(DimensionLineColor.GetValue());
            SendAppSettingUpdate();
        }

        public void SetDimensionTextColor()
        {
            if (FindFirstObjectByType<NovaColorPicker>() == null) return;
            AppSettingsParameter.appDimensionTextColor = "#" + ColorUtility.ToHtmlStringRGB(DimensionTextColor.GetValue());
            SendAppSettingUpdate();
        }

        // Clearance colors
        public void SetClearanceLineColor()
        {
            if (FindFirstObjectByType<NovaColorPicker>() == null) return;
            AppSettingsParameter.appClearanceLineColor = "#" + ColorUtility.ToHtmlStringRGB(ClearanceLineColor.GetValue());
            SendAppSettingUpdate();
        }

        public void SetClearanceTextColor()
        {
            if (FindFirstObjectByType<NovaColorPicker>() == null) return;
            AppSettingsParameter.appClearanceTextColor = "#" + ColorUtility.ToHtmlStringRGB(ClearanceTextColor.GetValue());
            SendAppSettingUpdate();
        }

        // Rigging Colors
        public void SetRiggingLineColor()
        {
            if (FindFirstObjectByType<NovaColorPicker>() == null) return;
            AppSettingsParameter.appRiggingLineColor = "#" + ColorUtility.ToHtmlStringRGB(RiggingLineColor.GetValue());
            SendAppSettingUpdate();
        }
        public void SetRiggingTextColor()
        {
            if (FindFirstObjectByType<NovaColorPicker>() == null) return;
            AppSettingsParameter.appRiggingTextColor = "#" + ColorUtility.ToHtmlStringRGB(RiggingTextColor.GetValue());
            SendAppSettingUpdate();
        }

        #endregion

        #region Width Setters

        /// <summary>
        /// Each width and size handler raises the editor's integer value to at least 1 before
        /// storing and posting it, so a width typed as 0 is sent as 1.
        /// </summary>
        private void OnAppClearanceLineWidthChanged()
        {
            AppSettingsParameter.appClearanceLineWidth = ValidateLineWidth(AppClearanceLineWidth.GetIntValue());
            SendAppSettingUpdate();
        }

        private void OnAppClearanceTextSizeChanged()
        {
            AppSettingsParameter.appClearanceTextSize = ValidateTextSize(AppClearanceTextSize.GetIntValue());
            SendAppSettingUpdate();
        }

        private void OnAppDimensionLineWidthChanged()
        {
            AppSettingsParameter.appDimensionLineWidth = ValidateLineWidth(AppDimensionLineWidth.GetIntValue());
            SendAppSettingUpdate();
        }

        private void OnAppDimensionTextSizeChanged()
        {
            AppSettingsParameter.appDimensionTextSize = ValidateTextSize(AppDimensionTextSize.GetIntValue());
            SendAppSettingUpdate();
        }

        private void OnAppRiggingLineWidthChanged()
        {
            AppSettingsParameter.appRiggingLineWidth = ValidateLineWidth(AppRiggingLineWidth.GetIntValue());
            SendAppSettingUpdate();
        }

        private void OnAppRiggingTextSizeChanged()
        {
            AppSettingsParameter.appRiggingTextSize = ValidateTextSize(AppRiggingTextSize.GetIntValue());
            SendAppSettingUpdate();
        }
        #endregion

        #region text and line validaters
        /// <summary>
        /// Raises anything below 1 to 1 and leaves larger values untouched, so -3 gives 1 and 14
        /// stays 14. There is no upper limit.
        /// </summary>
        private int ValidateTextSize(int textSize)
        {
            if (textSize < 1)
                return 1;
            return textSize;
        }

        /// <summary>
        /// Applies the same lower bound of 1 as ValidateTextSize, here to line widths.
        /// </summary>
        private int ValidateLineWidth(int lineWidth)
        {
            if (lineWidth < 1)
                return 1;
            return lineWidth;
        }
        #endregion

        #region AppSetting Server Methods

        /// <summary>
        /// Returns the shared object itself rather than a copy.
        /// </summary>
        private AccountPreferencesAppSettingsParameter GetUpdatedAppSettingsParameter()
        {
            return AppSettingsParameter;
        }

        /// <summary>
        /// Posts the full app settings record, not just the field that changed, and passes
        /// RequestAppSettingsData to PostMenuToServer as the callback that re-fetches the record.
        /// </summary>
        private void SendAppSettingUpdate()
        {
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(
                URILibrary.AccountPreferencesAppSettings(), GetUpdatedAppSettingsParameter(),
                RequestAppSettingsData);
        }

        /// <summary>
        /// Called on each enable and handed as the callback for each app settings post.
        /// </summary>
        private void RequestAppSettingsData()
        {
            IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.AccountPreferencesAppSettings(),
                "EditAccountPreferencesAppSettings", null);
        }

        /// <summary>
        /// Replaces the shared app settings object with the received one, then shows each color,
        /// parsed from its hex string, and each width and size in the editors. From then on, the
        /// handlers subscribed in SetupInputFieldListeners write into this new instance.
        /// </summary>
        public void UpdateAppSettings(AccountPreferencesAppSettingsParameter appSettingsParameter)
        {
            AppSettingsParameter = appSettingsParameter;
            ClearanceLineColor.SetValue(ColorUtil.ColorFromHex(AppSettingsParameter.appClearanceLineColor), false);
            AppClearanceLineWidth.SetValue(AppSettingsParameter.appClearanceLineWidth, false);
            ClearanceTextColor.SetValue(ColorUtil.ColorFromHex(AppSettingsParameter.appClearanceTextColor), false);
            AppClearanceTextSize.SetValue(AppSettingsParameter.appClearanceTextSize, false);
            DimensionLineColor.SetValue(ColorUtil.ColorFromHex(AppSettingsParameter.appDimensionLineColor), false);
            AppDimensionLineWidth.SetValue(AppSettingsParameter.appDimensionLineWidth, false);
            DimensionTextColor.SetValue(ColorUtil.ColorFromHex(AppSettingsParameter.appDimensionTextColor), false);
            AppDimensionTextSize.SetValue(AppSettingsParameter.appDimensionTextSize, false);
            RiggingLineColor.SetValue(ColorUtil.ColorFromHex(AppSettingsParameter.appRiggingLineColor), false);
            AppRiggingLineWidth.SetValue(AppSettingsParameter.appRiggingLineWidth, false);
            RiggingTextColor.SetValue(ColorUtil.ColorFromHex(AppSettingsParameter.appRiggingTextColor), false);
            AppRiggingTextSize.SetValue(AppSettingsParameter.appRiggingTextSize, false);
        }

        #endregion
    }
}
