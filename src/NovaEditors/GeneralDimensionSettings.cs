/*
 * Edits how dimensions are drawn. The three dropdowns report their choice at once through
 * WebCallsUtil.SettingsEdited. Colour, line width and text size are instead written into an
 * AppSettingsParameter, and the whole object is posted to the server's app settings address.
 * Values come back in through UpdateAppSettings, fired by EditAppSettingsCommand, and through
 * UpdateEditorValues, which reads Settings and the SettingsManager's current app settings.
 * OnEnable wires these events, fills the dropdown options, loads the editors and asks the server
 * for app settings under the command name "AppSettings".
 */
using TelveVo.Utilities;
using TalraRix.Common;
using Battlehub.RTEditor;
using UnityEngine;

namespace NovaEditors
{
    public class GeneralDimensionSettings : NetworkedPanelManager
    {
        public static float TextSizeScale = 3;
        public static float LineWidthScale = 20;

        /// <summary>
        /// Option order matters: the option's index, 0 or 1, is what is stored and sent as
        /// DimensionMode.
        /// </summary>
        public enum DimensionModeEnums
        {
            Always_on_Top,
            Obscured
        }

        /// <summary>
        /// No sits at index 0 and Yes at index 1, matching the test for 1 in the change handlers
        /// and the 1/0 mapping in UpdateEditorValues.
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

        #region VARIABLES
        private AppSettingsParameter appSettingsParameter;
        #endregion

        #region PROPERTIES
        /// <summary>
        /// On first read, takes the SettingsManager's current app settings, or a new parameter if
        /// those are null; the handlers below edit whatever this holds and post it.
        /// </summary>
        private AppSettingsParameter AppSettingsParameter { get => appSettingsParameter ?? (appSettingsParameter = SettingsManager.Instance.CurrentAppSettings ?? new AppSettingsParameter()); set => appSettingsParameter = value; }
        public Settings CurrentSettings { get; set; }

        #region EDITOR_REFERENCES
        [Header("Text and Lines")]
        [SerializeField] private DropDownEditor DimensionMode;
        [SerializeField] private DropDownEditor DimensionZoom;
        [SerializeField] private DropDownEditor DimensionBackgrounds;
        [SerializeField] private ColorEditor DimensionLineColor;
        [SerializeField] private NumberEditor DimensionLineWidth;
        [SerializeField] private ColorEditor DimensionTextColor;
        [SerializeField] private NumberEditor DimensionTextSize;

        #endregion
        #endregion

        #region UNITY_CALLS
        void OnEnable()
        {
            CommLineOut.PostToServerComplete += RequestServerUpdate;

            EditAppSettingsCommand.SettingsChanged += UpdateAppSettings;

            SetupInputFieldListeners();
            RequestServerUpdate();

            TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;

            // Options are set before Init and UpdateEditorValues, which select dropdown indexes.
            DimensionMode.SetOptions<DimensionModeEnums>();
            DimensionZoom.SetOptions<DimensionZoomEnums>();
            DimensionBackgrounds.SetOptions<DimensionBackgroundsEnums>();

            Init();
            WebCallsUtil.SetMenuState(EUserModes.View);
            // Sends the JSON text {"ViewMode":0} together with switching the menu to view mode.
            IXTELIXSingleton<CommLineIn>.Instance.SetViewMode("{\"ViewMode\":" + 0 + "}");
            // Must be assigned before UpdateEditorValues, which reads CurrentSettings.
            CurrentSettings = SettingsManager.Instance.CurrentSettings;
            CreateProperties();
            // Listeners from the first call above are removed before they are added again here, so
            // each handler is subscribed once while enabled and removed in OnDisable.
            RemoveInputFieldListeners();
            SetupInputFieldListeners();
            ClearPanel();
            UpdateEditorValues();
            // Passes a null callback, so nothing here runs when the response arrives.
            CommLineOut.Instance.ReceiveDataFromServer(URILibrary.AppSettings(), GetCommandName(), (System.Action)null);
        }

        void OnDisable()
        {
            EditAppSettingsCommand.SettingsChanged -= UpdateAppSettings;

            RemoveInputFieldListeners();
            CommLineOut.PostToServerComplete -= RequestServerUpdate;
            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
        }

        public void OnDestroy()
        {
            // Repeats the unsubscription done in OnDisable; removing a handler that is not
            // subscribed leaves the event unchanged.
            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
        }

        #region VALUE_CHANGE_EVENTS
        public override void SetupInputFieldListeners()
        {
            DimensionMode.ValueChanged += OnDimensionModeChanged;
            DimensionZoom.ValueChanged += OnDimensionZoomChanged;
            DimensionBackgrounds.ValueChanged += OnDimensionBackgroundsChanged;
            DimensionLineColor.ValueChanged += SetDimensionLineColor;
            DimensionLineWidth.ValueChanged += OnDimensionLineWidthChanged;
            DimensionTextColor.ValueChanged += SetDimensionTextColor;
            DimensionTextSize.ValueChanged += OnDimensionTextSizeChanged;
        }

        public void RemoveInputFieldListeners()
        {
            DimensionMode.ValueChanged -= OnDimensionModeChanged;
            DimensionZoom.ValueChanged -= OnDimensionZoomChanged;
            DimensionBackgrounds.ValueChanged -= OnDimensionBackgroundsChanged;
            DimensionLineColor.ValueChanged -= SetDimensionLineColor;
            DimensionLineWidth.ValueChanged -= OnDimensionLineWidthChanged;
            DimensionTextColor.ValueChanged -= SetDimensionTextColor;
            DimensionTextSize.ValueChanged -= OnDimensionTextSizeChanged;
        }

        /// <summary>
        /// Left empty, so parameters passed to UpdateMenu do not change this panel; its editors are
        /// filled by UpdateAppSettings and UpdateEditorValues instead.
        /// </summary>
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
        }

        public void UpdateAppSettings(AppSettingsParameter appSettingsParameter)
        {
            // Replaces the held parameter with the one received, so later edits post on top of it.
            AppSettingsParameter = appSettingsParameter;

            DimensionLineColor.SetValue(ColorUtil.ColorFromHex(AppSettingsParameter.appDimensionLineColor));
            DimensionLineWidth.SetValue(AppSettingsParameter.appDimensionLineWidth);

            DimensionTextColor.SetValue(ColorUtil.ColorFromHex(AppSettingsParameter.appDimensionTextColor));
            DimensionTextSize.SetValue(AppSettingsParameter.appDimensionTextSize);
        }

        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            base.UpdateEditorValues(bTransformOnly);
            DimensionMode.SetValue(CurrentSettings.DimensionMode);
            // true selects index 1 (Yes), and false selects index 0 (No).
            DimensionZoom.SetValue(CurrentSettings.DimensionZoomWithCamera ? 1 : 0);
            DimensionBackgrounds.SetValue(CurrentSettings.DimensionBackground ? 1 : 0);
            DimensionTextColor.SetValue(ColorUtil.ColorFromHex(SettingsManager.Instance.CurrentAppSettings.appDimensionTextColor));
            DimensionLineColor.SetValue(ColorUtil.ColorFromHex(SettingsManager.Instance.CurrentAppSettings.appDimensionLineColor));
            DimensionLineWidth.SetValue(SettingsManager.Instance.CurrentAppSettings.appDimensionLineWidth);
            DimensionTextSize.SetValue(SettingsManager.Instance.CurrentAppSettings.appDimensionTextSize);
        }

        private void OnDimensionModeChanged()
        {
            // Sends the selected index as text, for instance "1" for Obscured.
            WebCallsUtil.SettingsEdited("DimensionMode", DimensionMode.GetValue().Item1.ToString());
        }

        private void OnDimensionZoomChanged()
        {
            // Index 1 becomes "True"; any other index becomes "False".
            WebCallsUtil.SettingsEdited("DimensionZoomWithCamera", (DimensionZoom.GetValue().Item1 == 1 ? true : false).ToString());
        }

        private void OnDimensionBackgroundsChanged()
        {
            WebCallsUtil.SettingsEdited("DimensionBackground", (DimensionBackgrounds.GetValue().Item1 == 1 ? true : false).ToString());
        }

        private void OnDimensionLineWidthChanged()
        {
            // Stores the editor's whole-number value, clamped to at least 1, then posts the full
            // parameter rather than this field alone.
            AppSettingsParameter.appDimensionLineWidth = ValidateLineWidth(DimensionLineWidth.GetIntValue());
            CommLineOut.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter(), null);
        }

        private void OnDimensionTextSizeChanged()
        {
            AppSettingsParameter.appDimensionTextSize = ValidateTextSize(DimensionTextSize.GetIntValue());
            CommLineOut.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter(), null);
        }
        #endregion

        #region BUTTONS
        public void SetDimensionLineColor()
        {
            //ONLY APPLY WHEN A COLOR PICKER IS PRESENT
            if (FindFirstObjectByType<NovaColorPicker>() == null)
            {
                return;
            }

            // Stored as "#" plus six hex digits, so pure red becomes "#FF0000"; ToHtmlStringRGB
            // leaves out alpha.
            AppSettingsParameter.appDimensionLineColor = "#" + ColorUtility.ToHtmlStringRGB(DimensionLineColor.GetValue());
            CommLineOut.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter(), null);
        }

        public void SetDimensionTextColor()
        {
            //ONLY APPLY WHEN A COLOR PICKER IS PRESENT
            if (FindFirstObjectByType<NovaColorPicker>() == null)
            {
                return;
            }

            AppSettingsParameter.appDimensionTextColor = "#" + ColorUtility.ToHtmlStringRGB(DimensionTextColor.GetValue());
            CommLineOut.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter(), null);
        }
        #endregion

        #region VALUE_VALIDATION
        private int ValidateTextSize(int textSize)
        {
            // Values below 1 become 1: 0 or -5 give 1, and 7 stays 7.
            return textSize < 1 ? 1 : textSize;
        }

        private int ValidateLineWidth(int lineWidth)
        {
            return lineWidth < 1 ? 1 : lineWidth;
        }
        #endregion

        #endregion

        #region URI
        /// <summary>
        /// The same address is used for the posts and for the request in OnEnable.
        /// </summary>
        public override string GetURI()
        {
            return URILibrary.AppSettings();
        }
        #endregion

        #region PARAMETER
        private AppSettingsParameter GetUpdatedAppSettingsParameter()
        {
            // Returns the held parameter as it stands; the handlers have already written their
            // edits into it.
            return AppSettingsParameter;
        }

        public override AbstractParameter GetUpdatedParameter()
        {
            // Returns the same held parameter to the base class.
            return AppSettingsParameter;
        }
        #endregion

        #region COMMAND_NAME
        /// <summary>
        /// Get Commmand Name
        /// </summary>
        public override string GetCommandName()
        {
            return "AppSettings";
        }
        #endregion
    }
}
