/*
 * A panel for how clearance dimensions are drawn. Three dropdowns (mode, zoom with camera,
 * backgrounds) map to fields of the user Settings, and color and size editors map to an
 * AppSettingsParameter. Dropdown changes go out one named setting at a time through
 * WebCallsUtil.SettingsEdited. Color and size changes write into the cached AppSettingsParameter
 * and post the whole object to the app-settings URI. OnEnable wires the events, fills the dropdown
 * options, loads current values into the editors and then asks the server for app settings.
 * UpdateAppSettings applies any parameter raised by EditAppSettingsCommand.SettingsChanged.
 */
using Battlehub.RTEditor;
using UnityEngine;

namespace NovaEditors
{
    public class ClearancesDimensionSettings : NetworkedPanelManager
    {
        /// <summary>
        /// The one cached parameter that every color and size handler edits and posts.
        /// UpdateAppSettings replaces it as a whole.
        /// </summary>
        private AppSettingsParameter appSettingsParameter;

        [Header("Text and Lines")]
        [SerializeField] private DropDownEditor DimensionMode;
        [SerializeField] private DropDownEditor DimensionZoom;
        [SerializeField] private DropDownEditor DimensionBackgrounds;
        [SerializeField] private ColorEditor ClearanceLineColor;
        [SerializeField] private NumberEditor ClearanceLineWidth;
        [SerializeField] private ColorEditor ClearanceTextColor;
        [SerializeField] private NumberEditor ClearanceTextSize;

        public static float TextSizeScale = 3;
        public static float LineWidthScale = 20;

        private AppSettingsParameter AppSettingsParameter
        {
            get
            {
                // Taken from the current app settings on first use so handlers can write fields
                // before any server update has arrived.
                return appSettingsParameter ?? (appSettingsParameter = SettingsManager.Instance.CurrentAppSettings ?? new AppSettingsParameter());
            }
            set { appSettingsParameter = value; }
        }

        public Settings CurrentSettings { get; set; } = null;

        public enum DimensionModeEnums
        {
            Always_on_Top,
            Obscured
        }

        /// <summary>
        /// No and Yes must keep this order. UpdateEditorValues maps false/true to index 0/1, and
        /// the change handlers treat index 1 as true. DimensionBackgroundsEnums relies on the same
        /// order.
        /// </summary>
        public enum DimensionZoomEnums
        {
            No,
            Yes
        }

        public enum DimensionBackgroundsEnums
        {
            No,
            Yes
        }

        /// <summary>
        /// Order matters here. CurrentSettings is assigned before UpdateEditorValues, which reads
        /// it without a null check, and ClearPanel runs before the editors are refilled.
        /// </summary>
        void OnEnable()
        {
            CommLineOut.PostToServerComplete += RequestServerUpdate;
            EditAppSettingsCommand.SettingsChanged += UpdateAppSettings;

            // Listeners are added here and, after being removed, again below, so each editor
            // change fires its handler once. OnDisable removes them.
            SetupInputFieldListeners();

            RequestServerUpdate();
            TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;

            DimensionMode.SetOptions<DimensionModeEnums>(true);
            DimensionZoom.SetOptions<DimensionZoomEnums>(true);
            DimensionBackgrounds.SetOptions<DimensionBackgroundsEnums>(true);

            Init();

            WebCallsUtil.SetMenuState(EUserModes.View);
            // The string built here is {"ViewMode":0}, sent together with switching the menu to
            // view mode.
            IXTELIXSingleton<CommLineIn>.Instance.SetViewMode("{\"ViewMode\":" + 0.ToString() + "}");
            CurrentSettings = SettingsManager.Instance.CurrentSettings;
            CreateProperties();
            RemoveInputFieldListeners();

            SetupInputFieldListeners();
            
            ClearPanel();
            UpdateEditorValues();

            // Server update
            IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.AppSettings(), GetCommandName(), null);
        }

        void OnDisable()
        {
            EditAppSettingsCommand.SettingsChanged -= UpdateAppSettings;
            RemoveInputFieldListeners();

            CommLineOut.PostToServerComplete -= RequestServerUpdate;
            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
        }

        /// <summary>
        /// Each call adds one more subscription per editor. Unless a call is paired with
        /// RemoveInputFieldListeners, every change runs its handler once per call.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            DimensionMode.ValueChanged += OnDimensionModeChanged;
            DimensionZoom.ValueChanged += OnDimensionZoomChanged;
            DimensionBackgrounds.ValueChanged += OnDimensionBackgroundsChanged;
            ClearanceLineColor.ValueChanged += SetClearanceLineColor;
            ClearanceLineWidth.ValueChanged += OnClearanceLineWidthChanged;
            ClearanceTextColor.ValueChanged += SetClearanceTextColor;
            ClearanceTextSize.ValueChanged += OnClearanceTextSizeChanged;
        }

        public void RemoveInputFieldListeners()
        {
            DimensionMode.ValueChanged -= OnDimensionModeChanged;
            DimensionZoom.ValueChanged -= OnDimensionZoomChanged;
            DimensionBackgrounds.ValueChanged -= OnDimensionBackgroundsChanged;
            ClearanceLineColor.ValueChanged -= SetClearanceLineColor;
            ClearanceLineWidth.ValueChanged -= OnClearanceLineWidthChanged;
            ClearanceTextColor.ValueChanged -= SetClearanceTextColor;
            ClearanceTextSize.ValueChanged -= OnClearanceTextSizeChanged;
        }

        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
        }

        public override string GetURI()
        {
            return URILibrary.AppSettings();
        }

        /// <summary>
        /// OnDisable also removes this handler. Removing a C# event handler that is not subscribed
        /// does nothing, so the second removal has no effect.
        /// </summary>
        public void OnDestroy()
        {
            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
        }

        /// <summary>
        /// Stores the new parameter, then parses its hex color strings with ColorUtil.ColorFromHex
        /// and pushes the colors and the two sizes into the editors.
        /// </summary>
        public void UpdateAppSettings(AppSettingsParameter appSettingsParameter)
        {
            AppSettingsParameter = appSettingsParameter;
            ClearanceLineColor.SetValue(ColorUtil.ColorFromHex(AppSettingsParameter.appClearanceLineColor));
            ClearanceLineWidth.SetValue(AppSettingsParameter.appClearanceLineWidth);
            ClearanceTextColor.SetValue(ColorUtil.ColorFromHex(AppSettingsParameter.appClearanceTextColor));
            ClearanceTextSize.SetValue(AppSettingsParameter.appClearanceTextSize);
        }

        /// <summary>
        /// Dropdown values come from CurrentSettings, while colors and sizes come from
        /// SettingsManager's current app settings rather than the cached parameter. Booleans become
        /// index 1 for true and 0 for false.
        /// </summary>
        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            base.UpdateEditorValues(bTransformOnly);

            DimensionMode.SetValue(CurrentSettings.DimensionMode);
            DimensionZoom.SetValue(CurrentSettings.DimensionZoomWithCamera ? 1 : 0);
            DimensionBackgrounds.SetValue(CurrentSettings.DimensionBackground ? 1 : 0);
            ClearanceTextColor.SetValue(ColorUtil.ColorFromHex(SettingsManager.Instance.CurrentAppSettings.appClearanceTextColor));
            ClearanceLineColor.SetValue(ColorUtil.ColorFromHex(SettingsManager.Instance.CurrentAppSettings.appClearanceLineColor));
            ClearanceLineWidth.SetValue(SettingsManager.Instance.CurrentAppSettings.appClearanceLineWidth);
            ClearanceTextSize.SetValue(SettingsManager.Instance.CurrentAppSettings.appClearanceTextSize);
        }

        private void OnDimensionModeChanged()
        {
            WebCallsUtil.SettingsEdited("DimensionMode", DimensionMode.GetValue().Item1.ToString());
        }

        private void OnDimensionZoomChanged()
        {
            // bool.ToString produces "True" for index 1 (Yes) and "False" for index 0 (No).
            WebCallsUtil.SettingsEdited("DimensionZoomWithCamera", (DimensionZoom.GetValue().Item1 == 1).ToString());
        }

        private void OnDimensionBackgroundsChanged()
        {
            WebCallsUtil.SettingsEdited("DimensionBackground", (DimensionBackgrounds.GetValue().Item1 == 1).ToString());
        }

        private void OnClearanceLineWidthChanged()
        {
            // The width is clamped to at least 1 before storing. The post sends the whole cached
            // parameter, so every line and text value goes along with this one change.
            AppSettingsParameter.appClearanceLineWidth = ValidateLineWidth(ClearanceLineWidth.GetIntValue());
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        private void OnClearanceTextSizeChanged()
        {
            AppSettingsParameter.appClearanceTextSize = ValidateTextSize(ClearanceTextSize.GetIntValue());
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        public void SetClearanceLineColor()
        {
            //ColorPicker has been disabled in the scene, so do nothing
            if(FindFirstObjectByType<NovaColorPicker>() == null)
                return;

            // Stored as "#" plus six hex digits without alpha; pure red becomes "#FF0000".
            AppSettingsParameter.appClearanceLineColor = "#" + ColorUtility.ToHtmlStringRGB(ClearanceLineColor.GetValue());
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        public void SetClearanceTextColor()
        {
            //ColorPicker has been disabled in the scene, so do nothing
            if(FindFirstObjectByType<NovaColorPicker>() == null)
                return;

            AppSettingsParameter.appClearanceTextColor = "#" + ColorUtility.ToHtmlStringRGB(ClearanceTextColor.GetValue());
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        /// <summary>
        /// Lower bound only: 0 or -4 become 1, while 12 stays 12. There is no upper limit, and
        /// ValidateLineWidth works the same way.
        /// </summary>
        private int ValidateTextSize(int textSize)
        {
            if (textSize >= 1)
                return textSize;
            return 1;
        }

        private int ValidateLineWidth(int lineWidth)
        {
            if (lineWidth >= 1)
                return lineWidth;
            return 1;
        }

        /// <summary>
        /// Returns the cached instance itself, the same object GetUpdatedParameter gives the base
        /// class.
        /// </summary>
        private AppSettingsParameter GetUpdatedAppSettingsParameter()
        {
            return AppSettingsParameter;
        }

        public override AbstractParameter GetUpdatedParameter()
        {
            return this.AppSettingsParameter;
        }

        public override string GetCommandName()
        {
            // Also used as the command name for the server request at the end of OnEnable.
            return "AppSettings";
        }
    }
}
