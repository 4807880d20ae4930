/*
 * Shows and edits how rigging dimensions are drawn. The three dropdowns (mode, zoom with camera,
 * backgrounds) each report a single named setting through WebCallsUtil.SettingsEdited. The line
 * and text colour and size editors instead change one cached AppSettingsParameter and post that
 * whole object to the app-settings URI. OnEnable fills the dropdown options, subscribes the
 * handlers, loads the current values and then asks the server for fresh data. A SettingsChanged
 * event from EditAppSettingsCommand replaces the cache and refreshes the four app-setting editors.
 * CommLineOut.PostToServerComplete re-requests server data after each post.
 */
using AlmostEngine.Screenshot;
using Battlehub.RTEditor;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Nova;
using TalraRix.Utilities;
using UnityEngine.InputSystem.UI;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.LowLevel;
using System.Xml.Serialization;
using UnityEngine.Networking;

namespace NovaEditors
{
    public class RiggingDimensionSettings : NetworkedPanelManager
    {
        public static float TextSizeScale = 3;
        public static float LineWidthScale = 20;

        AppSettingsParameter appSettingsParameter;
        private AppSettingsParameter AppSettingsParameter
        {
            // Taken from the current app settings on first use, so edits made before any server
            // update still have an object to write into.
            get { return appSettingsParameter ??= SettingsManager.Instance.CurrentAppSettings ?? new AppSettingsParameter(); }
            set { appSettingsParameter = value; }
        }

        #region Editor Options

        public Settings CurrentSettings { get; set; }

        public enum DimensionModeEnums
        {
            Always_on_Top,
            Obscured
        }

        /// <summary>
        /// Option order matters: index 0 ("No") is read as false and index 1 ("Yes") as true, both
        /// when loading CurrentSettings.DimensionZoomWithCamera and when sending it.
        /// </summary>
        public enum DimensionZoomEnums
        {
            No,
            Yes
        }

        /// <summary>
        /// Same index-to-bool mapping as the zoom options, used for
        /// CurrentSettings.DimensionBackground.
        /// </summary>
        public enum DimensionBackgroundsEnums
        {
            No,
            Yes
        }

        #endregion

        #region UI

        [Header("Text and Lines")]
        [SerializeField]
        private DropDownEditor DimensionMode;
        [SerializeField]
        private DropDownEditor DimensionZoom;
        [SerializeField]
        private DropDownEditor DimensionBackgrounds;
        [SerializeField]
        private ColorEditor RiggingLineColor;
        [SerializeField]
        private NumberEditor RiggingLineWidth;
        [SerializeField]
        private ColorEditor RiggingTextColor;
        [SerializeField]
        private NumberEditor RiggingTextSize;

        #endregion

        #region UI Setup

        /// <summary>
        /// Steps run in this order so the dropdowns have their options before UpdateEditorValues
        /// selects one, and so CurrentSettings is assigned before it is read there.
        /// RequestServerUpdate runs last, once the panel already shows the locally known values.
        /// </summary>
        private void OnEnable()
        {
            CommLineOut.PostToServerComplete += RequestServerUpdate;
            EditAppSettingsCommand.SettingsChanged += UpdateAppSettings;
            DimensionMode.SetOptions<DimensionModeEnums>();
            DimensionZoom.SetOptions<DimensionZoomEnums>();

            DimensionBackgrounds.SetOptions<DimensionBackgroundsEnums>();
            CurrentSettings = SettingsManager.Instance.CurrentSettings;
            SetupInputFieldListeners();

            UpdateEditorValues();
            RequestServerUpdate();
        }

        /// <summary>
        /// Mirrors every subscription made in OnEnable, so enabling the panel again does not attach
        /// the handlers twice.
        /// </summary>
        private void OnDisable()
        {
            EditAppSettingsCommand.SettingsChanged -= UpdateAppSettings;
            RemoveInputFieldListeners();
            CommLineOut.PostToServerComplete -= RequestServerUpdate;
        }

        public override void SetupInputFieldListeners()
        {
            DimensionMode.ValueChanged += OnDimensionModeChanged;
            DimensionZoom.ValueChanged += OnDimensionZoomChanged;
            DimensionBackgrounds.ValueChanged += OnDimensionBackgroundsChanged;

            RiggingLineColor.ValueChanged += SetRiggingLineColor;
            RiggingLineWidth.ValueChanged += OnRiggingLineWidthChanged;

            RiggingTextColor.ValueChanged += SetRiggingTextColor;
            RiggingTextSize.ValueChanged += OnRiggingTextSizeChanged;
        }


        public void RemoveInputFieldListeners()
        {
            DimensionMode.ValueChanged -= OnDimensionModeChanged;
            DimensionZoom.ValueChanged -= OnDimensionZoomChanged;
            DimensionBackgrounds.ValueChanged -= OnDimensionBackgroundsChanged;

            RiggingLineColor.ValueChanged -= SetRiggingLineColor;
            RiggingLineWidth.ValueChanged -= OnRiggingLineWidthChanged;

            RiggingTextColor.ValueChanged -= SetRiggingTextColor;
            RiggingTextSize.ValueChanged -= OnRiggingTextSizeChanged;
        }

        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
        }

        public override string GetURI()
        {
            return URILibrary.AppSettings();
        }

        #endregion

        #region OnDestroy

        /// <summary>
        /// Detaches RequestServerUpdate from the top/bottom bar update event when the object is
        /// destroyed; OnDisable does not touch this event.
        /// </summary>
        public void OnDestroy()
        {
            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
        }

        #endregion

        /// <summary>
        /// Replaces the cached parameter with the one pushed by the command, so later edits start
        /// from it. Colours arrive as hex strings and are converted back to Color before being
        /// shown.
        /// </summary>
        public void UpdateAppSettings(AppSettingsParameter appSettingsParameter)
        {
            this.AppSettingsParameter = appSettingsParameter;
            RiggingLineColor.SetValue(ColorUtil.ColorFromHex(this.AppSettingsParameter.appRiggingLineColor));
            RiggingLineWidth.SetValue(this.AppSettingsParameter.appRiggingLineWidth);
            RiggingTextColor.SetValue(ColorUtil.ColorFromHex(this.AppSettingsParameter.appRiggingTextColor));
            RiggingTextSize.SetValue(this.AppSettingsParameter.appRiggingTextSize);
        }

        #region Update Editor UI

        /// <summary>
        /// The dropdowns read from CurrentSettings, but the colour and size editors read
        /// SettingsManager's current app settings directly, not the cached AppSettingsParameter.
        /// </summary>
        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            base.UpdateEditorValues(bTransformOnly);

            DimensionMode.SetValue(CurrentSettings.DimensionMode);
            DimensionZoom.SetValue(CurrentSettings.DimensionZoomWithCamera ? 1 : 0);
            DimensionBackgrounds.SetValue(CurrentSettings.DimensionBackground ? 1 : 0);

            RiggingTextColor.SetValue(ColorUtil.ColorFromHex(SettingsManager.Instance.CurrentAppSettings.appRiggingTextColor));
            RiggingLineColor.SetValue(ColorUtil.ColorFromHex(SettingsManager.Instance.CurrentAppSettings.appRiggingLineColor));
            RiggingLineWidth.SetValue(SettingsManager.Instance.CurrentAppSettings.appRiggingLineWidth);
            RiggingTextSize.SetValue(SettingsManager.Instance.CurrentAppSettings.appRiggingTextSize);
        }

        #endregion

        #region Set Setting Values

        /// <summary>
        /// Sends the selected option index as a string, for example "1" for Obscured.
        /// </summary>
        private void OnDimensionModeChanged()
        {
            WebCallsUtil.SettingsEdited("DimensionMode", DimensionMode.GetValue().Item1.ToString());
        }

        private void OnDimensionZoomChanged()
        {
            // bool.ToString gives "True" or "False", so picking "Yes" sends "True".
            WebCallsUtil.SettingsEdited("DimensionZoomWithCamera", (DimensionZoom.GetValue().Item1 == 1).ToString());
        }

        private void OnDimensionBackgroundsChanged()
        {
            WebCallsUtil.SettingsEdited("DimensionBackground", (DimensionBackgrounds.GetValue().Item1 == 1).ToString());
        }

        private void OnRiggingLineWidthChanged()
        {
            // A width below 1 is raised to 1 (0 or -5 become 1, 7 stays 7). The whole cached
            // parameter is then posted, not just this field.
            this.AppSettingsParameter.appRiggingLineWidth = ValidateLineWidth(RiggingLineWidth.GetIntValue());
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        private void OnRiggingTextSizeChanged()
        {
            // Same floor of 1 as the line width. There is no upper limit.
            this.AppSettingsParameter.appRiggingTextSize = ValidateTextSize(RiggingTextSize.GetIntValue());
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        public void SetRiggingLineColor()
        {
            // A colour edit is saved only while a NovaColorPicker exists in the scene. Otherwise
            // the method returns and the cache and server stay unchanged.
            var cPicker = FindFirstObjectByType<NovaColorPicker>();
            if(cPicker == null )
            {
                return;
            }

            // ToHtmlStringRGB returns six hex digits without alpha or "#", so the prefix is added.
            // Pure red becomes "#FF0000", the form ColorFromHex reads back in UpdateAppSettings.
            this.AppSettingsParameter.appRiggingLineColor = "#" + ColorUtility.ToHtmlStringRGB(RiggingLineColor.GetValue());
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        public void SetRiggingTextColor()
        {
            var cPicker = FindFirstObjectByType<NovaColorPicker>();
            if (cPicker == null)
            {
                return;
            }

            // Same hex format as the line colour. For example, white is stored as "#FFFFFF".
            this.AppSettingsParameter.appRiggingTextColor = "#" + ColorUtility.ToHtmlStringRGB(RiggingTextColor.GetValue());
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        /// <summary>
        /// Used only by OnRiggingTextSizeChanged.
        /// </summary>
        private int ValidateTextSize(int textSize)
        {
            return textSize < 1 ? 1 : textSize;
        }

        private int ValidateLineWidth(int lineWidth)
        {
            return lineWidth < 1 ? 1 : lineWidth;
        }

        #endregion

        #region Get Values For Updated MenuItemParameters

        /// <summary>
        /// Returns the cached instance itself, so the object posted here, the one from
        /// GetUpdatedParameter and the one later edits change are all the same object.
        /// </summary>
        private AppSettingsParameter GetUpdatedAppSettingsParameter()
        {
            return this.AppSettingsParameter;
        }

        public override AbstractParameter GetUpdatedParameter()
        {
            return this.AppSettingsParameter;
        }

        /// <summary>
        /// Pairs with GetURI: both name the app settings rather than a per-object menu.
        /// </summary>
        public override String GetCommandName()
        {
            return "AppSettings";
        }

        #endregion
    }
}
