/*
 * Settings panel that fills editor controls with scene, unit, camera and annotation settings when
 * it is enabled, then routes each later edit to one of several stores. Ground, sky, units, grid
 * display, origin markers, shadows and dimension display options go out one key at a time through
 * WebCallsUtil.SettingsEdited. Dimension, clearance and rigging colors, widths and sizes are
 * written into one shared AppSettingsParameter, and that whole object is posted to the app
 * settings URI. Grid thickness, snapping and snap increment stay in player prefs, and light color
 * and camera speeds are assigned to the ISettingsComponent resolved through IOC. OnEnable
 * subscribes the handlers and loads the controls, and OnDisable and OnDestroy undo those
 * subscriptions.
 */
using System;
using System.Collections.Generic;
using Battlehub.RTEditor;
using Battlehub.RTCommon; 

using UnityEngine;
using UnityEngine.UI;

using TMPro;

using NovaSamples.UIControls;

namespace NovaEditors
{
    /// <summary>
    /// Implements the NetworkedPanelManager hooks. GetURI and GetCommandName name the app settings
    /// endpoint and command, and GetUpdatedParameter returns the shared AppSettingsParameter.
    /// UpdateMenu hides the text field visuals, and SetupInputFieldListeners and UpdateEditorValues
    /// override the base versions.
    /// </summary>
    public class _3DLPSettingsPanelManager : NetworkedPanelManager
    {
        /// <summary>
        /// Holds every TextField under this panel, inactive ones included, and is filled at the
        /// start of OnEnable. HideFieldVisuals loops over it, so UpdateMenu throws a
        /// NullReferenceException if it runs before the first OnEnable.
        /// </summary>
        NovaSamples.UIControls.TextField[] textFields;

        /// <summary>
        /// Always_on_Top has the value 0 and Obscured has the value 1. OnDimensionModeChanged sends
        /// the drop-down index as a string.
        /// </summary>
        public enum DimensionModeEnums
        {
            Always_on_Top,
            Obscured
        }

        /// <summary>
        /// No is 0 and Yes is 1. OnDimensionZoomChanged and UpdateEditorValues use this mapping
        /// between the drop-down index and the DimensionZoomWithCamera flag.
        /// </summary>
        public enum DimensionZoomEnums
        {
            No,
            Yes
        }

        /// <summary>
        /// This uses the same No = 0 and Yes = 1 mapping, here for the DimensionBackground flag.
        /// </summary>
        public enum DimensionBackgroundsEnums
        {
            No,
            Yes
        }

        public static float TextSizeScale = 3f;
        public static float LineWidthScale = 20f;

        /// <summary>
        /// Shared by the six width and size handlers, the six color setters, GetUpdatedParameter
        /// and UpdateAppSettings. The handlers change fields in place and then post the whole
        /// object, so each post also carries every value set earlier. The getter tests it against
        /// null, so it is a reference type. Until UpdateAppSettings replaces it, edits therefore
        /// land on the same object that SettingsManager.Instance.CurrentAppSettings holds, whenever
        /// that was non-null.
        /// </summary>
        private AppSettingsParameter appSettingsParameter;
        private AppSettingsParameter AppSettingsParameter
        {
            // Lazily taken from the current app settings so the size, width and color handlers can
            // assign into it before any server payload has arrived through UpdateAppSettings. The
            // property is never null.
            get { return appSettingsParameter ?? (appSettingsParameter = SettingsManager.Instance.CurrentAppSettings ?? new AppSettingsParameter()); }
            set { appSettingsParameter = value; }
        }

        /// <summary>
        /// Reference taken from SettingsManager in OnEnable. UpdateEditorValues reads ground, sky,
        /// grid, origin, dimension and shadow values from it.
        /// </summary>
        public Settings CurrentSettings { get; set; }

        [Header("Menu Sub Sections")]
        [SerializeField] Transform SceneSection;
        [SerializeField] Transform IXTELIXGeneralSettingsCollapsableSection;

        [Header("Scene")]
        [SerializeField] DropDownEditor Unit;
        [SerializeField] DropDownEditor Ground;
        [SerializeField] DropDownEditor Sky;
        [SerializeField] ColorEditor TextColor;
        [SerializeField] BoolEditor ShowGrid;
        [SerializeField] BoolEditor ShowGridLabels;
        [SerializeField] NumberEditor GridThickness;
        [SerializeField] NumberEditor GridSpacing;
        [SerializeField] BoolEditor ShowJobsiteOrigin;
        [SerializeField] BoolEditor ShowJobsiteYOrigin;
        [SerializeField] BoolEditor GridSnapping;
        [SerializeField] NumberEditor SnapIncrement;
        [SerializeField] BoolEditor ShowShadows;

        [Header("Text and Lines")]
        [SerializeField] DropDownEditor DimensionMode;
        [SerializeField] DropDownEditor DimensionZoom;
        [SerializeField] DropDownEditor DimensionBackgrounds;
        [SerializeField] ColorEditor DimensionLineColor;
        [SerializeField] NumberEditor DimensionLineWidth;
        [SerializeField] ColorEditor DimensionTextColor;
        [SerializeField] NumberEditor DimensionTextSize;
        [SerializeField] ColorEditor ClearanceLineColor;
        [SerializeField] NumberEditor ClearanceLineWidth;
        [SerializeField] ColorEditor ClearanceTextColor;
        [SerializeField] NumberEditor ClearanceTextSize;
        [SerializeField] ColorEditor RiggingLineColor;
        [SerializeField] NumberEditor RiggingLineWidth;
        [SerializeField] ColorEditor RiggingTextColor;
        [SerializeField] NumberEditor RiggingTextSize;
        [SerializeField] NumberEditor MoveSmooth;
        [SerializeField] NumberEditor RotateSmooth;
        [SerializeField] NumberEditor ZoomSpeed;

        [Header("IXTELIX General Settings Collapsable")]
        [SerializeField] ColorEditor LightColor;

        [Header("Menu Buttons")]
        [SerializeField] NovaSamples.UIControls.Button ResetButton;
        [SerializeField] NovaSamples.UIControls.Button ClearCacheButton;
        [SerializeField] NovaSamples.UIControls.Button BackButton;
        [SerializeField] NovaSamples.UIControls.Button NextButton;

        [Header("Menu Sections")]
        [SerializeField] GameObject sceneSettings;
        [SerializeField] GameObject customizationsSettings;

        /// <summary>
        /// Order matters here. textFields is filled first, and CurrentSettings is assigned before
        /// UpdateEditorValues reads it. The final ReceiveDataFromServer call asks for app settings
        /// only after the controls already show the local values.
        /// </summary>
        private void OnEnable()
        {
            textFields = GetComponentsInChildren<NovaSamples.UIControls.TextField>(true);
            CommLineOut.PostToServerComplete += RequestServerUpdate;
            EditAppSettingsCommand.SettingsChanged += UpdateAppSettings;
            SetupInputFieldListeners();
            // Requested once now, and again each time a post completes or the top bar raises
            // NetworkPanelManagerUpdate.
            RequestServerUpdate();

            ResetButton.Clicked += ResetListener;
            ClearCacheButton.Clicked += ClearCacheListener;
            // Back and Next load the neighbouring panels. OnDisable clears these buttons with
            // RemoveAllClickListeners instead of removing each handler.
            BackButton.Clicked += PreviousPanel.LoadMenu;
            NextButton.Clicked += NextPanel.LoadMenu;
            TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;

            //Initialize drop downs
            Ground.SetOptions<TerrainHandler.TerrainTypes>();
            Sky.SetOptions<SkyboxHandler.Skyboxes>();
            DimensionMode.SetOptions<DimensionModeEnums>();
            DimensionZoom.SetOptions<DimensionZoomEnums>();
            DimensionBackgrounds.SetOptions<DimensionBackgroundsEnums>();

            // Index 0 is Imperial and index 1 is Metric. The current units value is cast to int to
            // select its entry, and OnUnitsChanged sends that same index back.
            Unit.SetOptions(new List<string>() { "Imperial", "Metric" });
            Unit.SetValue((int)SettingsManager.Instance.CurrentUnits);

            // Grid thickness exists only in player prefs. The value 10 is passed as the fallback
            // for a missing key, and OnGridThicknessChanged writes the value back.
            GridThickness.SetValue(PlayerPrefsUtil.GetInt("gridThickness", 10), false);

            GridSpacing.SetValue(SettingsManager.Instance.CurrentSettings.GridSpacing, false);

            // Snapping is passed true and the increment 0.5 as fallbacks. Their handlers store
            // both values locally and never send them through WebCallsUtil.
            GridSnapping.SetValue(PlayerPrefsUtil.GetBool("GridSnapping", true));
            SnapIncrement.SetValue(PlayerPrefsUtil.GetFloat("SnapIncrement", 0.5f), false);

            // The three speed sliders get their 0.1 and 5 bounds before the lines below write the
            // stored speeds into the editors and their sliders.
            MoveSmooth.GetComponentInChildren<NovaSamples.UIControls.Slider>().SetMaxMin(0.1f, 5f);
            RotateSmooth.GetComponentInChildren<NovaSamples.UIControls.Slider>().SetMaxMin(0.1f, 5f);
            ZoomSpeed.GetComponentInChildren<NovaSamples.UIControls.Slider>().SetMaxMin(0.1f, 5f);

            // Light color and the three camera speeds are read from the ISettingsComponent
            // resolved through IOC, which is the same object their change handlers assign to.
            LightColor.SetValue(IOC.Resolve<ISettingsComponent>().LightColor, false);
            MoveSmooth.SetValue(IOC.Resolve<ISettingsComponent>().FreeMovementSmoothSpeed, false);
            // The inner slider's Value is assigned separately, in addition to the number editor's
            // value.
            MoveSmooth.GetComponentInChildren<NovaSamples.UIControls.Slider>().Value = IOC.Resolve<ISettingsComponent>().FreeMovementSmoothSpeed;
            RotateSmooth.SetValue(IOC.Resolve<ISettingsComponent>().FreeRotationSmoothSpeed, false);
            RotateSmooth.GetComponentInChildren<NovaSamples.UIControls.Slider>().Value = IOC.Resolve<ISettingsComponent>().FreeRotationSmoothSpeed;
            ZoomSpeed.SetValue(IOC.Resolve<ISettingsComponent>().ZoomSpeed, false);
            ZoomSpeed.GetComponentInChildren<NovaSamples.UIControls.Slider>().Value = IOC.Resolve<ISettingsComponent>().ZoomSpeed;

            Init();

            //set prefs to view mode, this panel will always be view mode or can't get here
            WebCallsUtil.SetMenuState(EUserModes.View);
            // Builds the string {"ViewMode":0}.
            IXTELIXSingleton<CommLineIn>.Instance.SetViewMode("{\"ViewMode\":" + (0).ToString() + "}");

            CurrentSettings = SettingsManager.Instance.CurrentSettings;
            // SetupInputFieldListeners already ran above. Removing and then adding again leaves
            // one subscription per handler, because each -= cancels one earlier +=.
            CreateProperties();
            RemoveInputFieldListeners();
            SetupInputFieldListeners();


            // The panel is cleared first, then UpdateEditorValues refills the controls from
            // CurrentSettings and the settings manager's app settings.
            ClearPanel();
            UpdateEditorValues();

            // The same remove-then-add pattern keeps RequestServerUpdate subscribed exactly once
            // after the earlier add.
            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
            TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;

            // In the GalraTix sub-app, the scene and customization sections are hidden, while
            // the remaining controls stay active.
            if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._GalraTix)
            {
                sceneSettings.SetActive(false);
                customizationsSettings.SetActive(false);
            }
            // Requests app settings from the same URI that GetURI returns, tagged with the
            // "AppSettings" command name.
            IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.AppSettings(), GetCommandName(), null);

        }

        /// <summary>
        /// Undoes the event subscriptions made in OnEnable, so a disabled panel does not react to
        /// completed posts, settings changes or control edits. The top bar subscription is also
        /// removed in OnDestroy.
        /// </summary>
        private void OnDisable()
        {
            EditAppSettingsCommand.SettingsChanged -= UpdateAppSettings;
            RemoveInputFieldListeners();
            CommLineOut.PostToServerComplete -= RequestServerUpdate;

            ResetButton.RemoveAllClickListeners();
            ClearCacheButton.RemoveAllClickListeners();
            BackButton.RemoveAllClickListeners();
            NextButton.RemoveAllClickListeners();
            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
        }

        /// <summary>
        /// Must match RemoveInputFieldListeners one for one. A handler added here but missing there
        /// gains an extra subscription on each re-enable and then fires that many times. TextColor
        /// goes to SendUpdatesAtEndOfFrame, not to SetTextColor.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            // Editors that raise OnValueChanged pass the new value, such as the (index,
            // measurementUnit) tuple here or a float or bool. Editors that raise ValueChanged pass
            // nothing, so those handlers read the control themselves.
            Unit.OnValueChanged += OnUnitsChanged;
            Ground.ValueChanged += OnGroundChanged;
            Sky.ValueChanged += OnSkyChanged;
            TextColor.ValueChanged += SendUpdatesAtEndOfFrame;
            ShowGrid.ValueChanged += OnShowGridChanged;
            ShowGridLabels.ValueChanged += OnShowGridLabelsChanged;
            GridThickness.ValueChanged += OnGridThicknessChanged;
            GridSpacing.OnValueChanged += OnGridSpacingChanged;
            ShowJobsiteOrigin.ValueChanged += OnShowJobsiteOriginChanged;
            ShowJobsiteYOrigin.ValueChanged += OnShowJobsiteYOriginChanged;
            GridSnapping.OnValueChanged += OnGridSnappingChanged;
            SnapIncrement.OnValueChanged += OnIncrementChanged;
            ShowShadows.ValueChanged += OnShowShadowsChanged;
            DimensionMode.ValueChanged += OnDimensionModeChanged;
            DimensionZoom.ValueChanged += OnDimensionZoomChanged;
            DimensionBackgrounds.ValueChanged += OnDimensionBackgroundsChanged;
            DimensionLineColor.ValueChanged += SetDimensionLineColor;
            DimensionLineWidth.ValueChanged += OnDimensionLineWidthChanged;
            DimensionTextColor.ValueChanged += SetDimensionTextColor;
            DimensionTextSize.ValueChanged += OnDimensionTextSizeChanged;
            ClearanceLineColor.ValueChanged += SetClearanceLineColor;
            ClearanceLineWidth.ValueChanged += OnClearanceLineWidthChanged;
            ClearanceTextColor.ValueChanged += SetClearanceTextColor;
            ClearanceTextSize.ValueChanged += OnClearanceTextSizeChanged;
            RiggingLineColor.ValueChanged += SetRiggingLineColor;
            RiggingLineWidth.ValueChanged += OnRiggingLineWidthChanged;
            RiggingTextColor.ValueChanged += SetRiggingTextColor;
            RiggingTextSize.ValueChanged += OnRiggingTextSizeChanged;
            LightColor.OnValueChanged += OnLightColorChanged;
            MoveSmooth.OnValueChanged += OnMoveSmoothChanged;
            RotateSmooth.OnValueChanged += OnRotationSmoothChanged;
            ZoomSpeed.OnValueChanged += OnZoomSpeedChanged;
    }

    public void RemoveInputFieldListeners()
        {
            Unit.OnValueChanged -= OnUnitsChanged;
            Ground.ValueChanged -= OnGroundChanged;
            Sky.ValueChanged -= OnSkyChanged;
            TextColor.ValueChanged -= SendUpdatesAtEndOfFrame;
            ShowGrid.ValueChanged -= OnShowGridChanged;
            ShowGridLabels.ValueChanged -= OnShowGridLabelsChanged;
            GridThickness.ValueChanged -= OnGridThicknessChanged;
            GridSpacing.OnValueChanged -= OnGridSpacingChanged;
            ShowJobsiteOrigin.ValueChanged -= OnShowJobsiteOriginChanged;
            ShowJobsiteYOrigin.ValueChanged -= OnShowJobsiteYOriginChanged;
            GridSnapping.OnValueChanged -= OnGridSnappingChanged;
            SnapIncrement.OnValueChanged -= OnIncrementChanged;
            ShowShadows.ValueChanged -= OnShowShadowsChanged;
            DimensionMode.ValueChanged -= OnDimensionModeChanged;
            DimensionZoom.ValueChanged -= OnDimensionZoomChanged;
            DimensionBackgrounds.ValueChanged -= OnDimensionBackgroundsChanged;
            DimensionLineColor.ValueChanged -= SetDimensionLineColor;
            DimensionLineWidth.ValueChanged -= OnDimensionLineWidthChanged;
            DimensionTextColor.ValueChanged -= SetDimensionTextColor;
            DimensionTextSize.ValueChanged -= OnDimensionTextSizeChanged;
            ClearanceLineColor.ValueChanged -= SetClearanceLineColor;
            ClearanceLineWidth.ValueChanged -= OnClearanceLineWidthChanged;
            ClearanceTextColor.ValueChanged -= SetClearanceTextColor;
            ClearanceTextSize.ValueChanged -= OnClearanceTextSizeChanged;
            RiggingLineColor.ValueChanged -= SetRiggingLineColor;
            RiggingLineWidth.ValueChanged -= OnRiggingLineWidthChanged;
            RiggingTextColor.ValueChanged -= SetRiggingTextColor;
            RiggingTextSize.ValueChanged -= OnRiggingTextSizeChanged;
            LightColor.OnValueChanged -= OnLightColorChanged;
            MoveSmooth.OnValueChanged -= OnMoveSmoothChanged;
            RotateSmooth.OnValueChanged -= OnRotationSmoothChanged;
            ZoomSpeed.OnValueChanged -= OnZoomSpeedChanged;
        }

        /// <summary>
        /// Ignores the parameter it receives and only hides the visuals of every collected text
        /// field.
        /// </summary>
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            HideFieldVisuals();
        }

        public override string GetURI()
        {
            return URILibrary.AppSettings();
        }

        public void OnDestroy()
        {
            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
        }

        /// <summary>
        /// Keeps the incoming object by reference as the new shared parameter, so later edits build
        /// on the received values. It then loads that object's twelve annotation colors, widths and
        /// sizes into the editors. Colors arrive as hex strings and pass through
        /// ColorUtil.ColorFromHex.
        /// </summary>
        public void UpdateAppSettings(AppSettingsParameter appSettingsParameter)
        {
            this.AppSettingsParameter = appSettingsParameter;
            ClearanceLineColor.SetValue(ColorUtil.ColorFromHex(this.AppSettingsParameter.appClearanceLineColor), false);
            ClearanceLineWidth.SetValue(this.AppSettingsParameter.appClearanceLineWidth, false);
            ClearanceTextColor.SetValue(ColorUtil.ColorFromHex(this.AppSettingsParameter.appClearanceTextColor), false);
            ClearanceTextSize.SetValue(this.AppSettingsParameter.appClearanceTextSize, false);
            DimensionLineColor.SetValue(ColorUtil.ColorFromHex(this.AppSettingsParameter.appDimensionLineColor), false);
            DimensionLineWidth.SetValue(this.AppSettingsParameter.appDimensionLineWidth, false);
            DimensionTextColor.SetValue(ColorUtil.ColorFromHex(this.AppSettingsParameter.appDimensionTextColor), false);
            DimensionTextSize.SetValue(this.AppSettingsParameter.appDimensionTextSize, false);
            RiggingLineColor.SetValue(ColorUtil.ColorFromHex(this.AppSettingsParameter.appRiggingLineColor), false);
            RiggingLineWidth.SetValue(this.AppSettingsParameter.appRiggingLineWidth, false);
            RiggingTextColor.SetValue(ColorUtil.ColorFromHex(this.AppSettingsParameter.appRiggingTextColor), false);
            RiggingTextSize.SetValue(this.AppSettingsParameter.appRiggingTextSize, false);



        }

        /// <summary>
        /// Runs the base refresh first, then refills the scene and annotation controls. Scene
        /// values come from the CurrentSettings reference, and text color comes from the settings
        /// manager's live CurrentSettings. Annotation colors, widths and sizes come from
        /// SettingsManager's CurrentAppSettings, not from the shared AppSettingsParameter field.
        /// </summary>
        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            base.UpdateEditorValues(bTransformOnly);

            Ground.SetValue(CurrentSettings.Ground);
            Sky.SetValue(CurrentSettings.Sky);
            TextColor.SetValue(ColorUtil.ColorFromHex(SettingsManager.Instance.CurrentSettings.strFontColor), false);
            ShowGrid.SetValue(CurrentSettings.ShowGrid);
            ShowGridLabels.SetValue(CurrentSettings.ShowGridLabels);
            ShowJobsiteOrigin.SetValue(CurrentSettings.ShowJobsiteOrigin);
            ShowJobsiteYOrigin.SetValue(CurrentSettings.ShowJobsiteOriginY);
            DimensionMode.SetValue(CurrentSettings.DimensionMode);
            // True selects index 1 (Yes) and false selects index 0 (No), which is the reverse of
            // the mapping in OnDimensionZoomChanged.
            DimensionZoom.SetValue(CurrentSettings.DimensionZoomWithCamera ? 1 : 0);
            DimensionBackgrounds.SetValue(CurrentSettings.DimensionBackground ? 1 : 0);
            DimensionTextColor.SetValue(ColorUtil.ColorFromHex(SettingsManager.Instance.CurrentAppSettings.appDimensionTextColor), false);
            DimensionLineColor.SetValue(ColorUtil.ColorFromHex(SettingsManager.Instance.CurrentAppSettings.appDimensionLineColor), false);
            ClearanceTextColor.SetValue(ColorUtil.ColorFromHex(SettingsManager.Instance.CurrentAppSettings.appClearanceTextColor), false);
            ClearanceLineColor.SetValue(ColorUtil.ColorFromHex(SettingsManager.Instance.CurrentAppSettings.appClearanceLineColor), false);
            RiggingTextColor.SetValue(ColorUtil.ColorFromHex(SettingsManager.Instance.CurrentAppSettings.appRiggingTextColor), false);
            RiggingLineColor.SetValue(ColorUtil.ColorFromHex(SettingsManager.Instance.CurrentAppSettings.appRiggingLineColor), false);
            ShowShadows.SetValue(CurrentSettings.Shadows);
            DimensionLineWidth.SetValue(SettingsManager.Instance.CurrentAppSettings.appDimensionLineWidth);
            DimensionTextSize.SetValue(SettingsManager.Instance.CurrentAppSettings.appDimensionTextSize);
            ClearanceLineWidth.SetValue(SettingsManager.Instance.CurrentAppSettings.appClearanceLineWidth);
            ClearanceTextSize.SetValue(SettingsManager.Instance.CurrentAppSettings.appClearanceTextSize);
            RiggingLineWidth.SetValue(SettingsManager.Instance.CurrentAppSettings.appRiggingLineWidth);
            RiggingTextSize.SetValue(SettingsManager.Instance.CurrentAppSettings.appRiggingTextSize);
        }

        void OnPubicLiftPlanChanged()
        {

        }

        /// <summary>
        /// Clears the top bar's UpdatedSinceLastPost flag and sends the chosen index, "0" for
        /// Imperial or "1" for Metric. FindAnyObjectByType returns null when no TopAndBottomBar
        /// exists, and this line would then throw.
        /// </summary>
        void OnUnitsChanged((int index, string measurementUnit) units)
        {
            FindAnyObjectByType<TopAndBottomBar>().UpdatedSinceLastPost = false;
            WebCallsUtil.SettingsEdited("Units", units.index.ToString());           
        }

        void OnGroundChanged()
        {
            // Drop-down handlers send the selected index as a string, not the option label.
            WebCallsUtil.SettingsEdited("Ground", Ground.GetValue().index.ToString());
        }
        void OnSkyChanged()
        {
            WebCallsUtil.SettingsEdited("Sky", Sky.GetValue().index.ToString());
        }

        /// <summary>
        /// Local-only setting: written to player prefs here and read back in OnEnable.
        /// </summary>
        void OnGridSnappingChanged(bool value)
        {
            PlayerPrefsUtil.SetBool("GridSnapping", value);
        }

        void OnIncrementChanged(float value)
        {
            PlayerPrefsUtil.SetFloat("SnapIncrement", value);
        }

        void OnShowGridChanged()
        {
            // bool.ToString yields "True" or "False", and that text is what goes out under the
            // key.
            WebCallsUtil.SettingsEdited("ShowGrid", ShowGrid.GetValue().ToString());
        }

        void OnShowGridLabelsChanged()
        {
            WebCallsUtil.SettingsEdited("ShowGridLabels", ShowGridLabels.GetValue().ToString());
        }

        void OnShowJobsiteOriginChanged()
        {
            WebCallsUtil.SettingsEdited("ShowJobsiteOrigin", ShowJobsiteOrigin.GetValue().ToString());
        }

        void OnShowJobsiteYOriginChanged()
        {
            WebCallsUtil.SettingsEdited("ShowJobsiteOriginY", ShowJobsiteYOrigin.GetValue().ToString());
        }

        void OnTextureQualityChanged()
        {

        }

        void OnShowShadowsChanged()
        {
            WebCallsUtil.SettingsEdited("Shadows", ShowShadows.GetValue().ToString());
        }

        void OnDimensionModeChanged()
        {
            WebCallsUtil.SettingsEdited("DimensionMode", DimensionMode.GetValue().index.ToString());
        }

        void OnDimensionZoomChanged()
        {
            // Index 1 (Yes) sends "True" and index 0 (No) sends "False".
            WebCallsUtil.SettingsEdited("DimensionZoomWithCamera", (DimensionZoom.GetValue().index == 1).ToString());
        }

        void OnDimensionBackgroundsChanged()
        {
            WebCallsUtil.SettingsEdited("DimensionBackground", (DimensionBackgrounds.GetValue().index == 1).ToString());
        }

        /// <summary>
        /// Each width and size handler clamps the editor's integer into the shared parameter and
        /// then posts the whole object, carrying along the values other handlers set. For example,
        /// a dimension line width of 0 is stored and posted as 1.
        /// </summary>
        void OnDimensionLineWidthChanged()
        {
            AppSettingsParameter.appDimensionLineWidth = ValidateLineWidth(DimensionLineWidth.GetIntValue());
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        void OnDimensionTextSizeChanged()
        {
            AppSettingsParameter.appDimensionTextSize = ValidateTextSize(DimensionTextSize.GetIntValue());
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        void OnClearanceLineWidthChanged()
        {
            AppSettingsParameter.appClearanceLineWidth = ValidateLineWidth(ClearanceLineWidth.GetIntValue());
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        void OnClearanceTextSizeChanged()
        {
            AppSettingsParameter.appClearanceTextSize = ValidateTextSize(ClearanceTextSize.GetIntValue());
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        void OnRiggingLineWidthChanged()
        {
            AppSettingsParameter.appRiggingLineWidth = ValidateLineWidth(RiggingLineWidth.GetIntValue());
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        void OnRiggingTextSizeChanged()
        {
            AppSettingsParameter.appRiggingTextSize = ValidateTextSize(RiggingTextSize.GetIntValue());
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        /// <summary>
        /// Does nothing unless a NovaColorPicker exists in the scene. Otherwise it sends "#"
        /// followed by the six hex digits from ToHtmlStringRGB, which drops alpha, so pure red goes
        /// out as "#FF0000".
        /// </summary>
        public void SetTextColor()
        {
            NovaColorPicker cpUI = FindFirstObjectByType<NovaColorPicker>();

            if (cpUI == null)
                return;

            String newHEX = "#" + ColorUtility.ToHtmlStringRGB(TextColor.GetValue());
            WebCallsUtil.SettingsEdited("strFontColor", newHEX);
        }

        /// <summary>
        /// Uses the same picker guard as SetTextColor: with no NovaColorPicker present, nothing is
        /// stored or posted. Otherwise the color is stored as a "#RRGGBB" string, the form
        /// ColorFromHex reads back in UpdateAppSettings and UpdateEditorValues, and the whole
        /// shared parameter is posted.
        /// </summary>
        public void SetDimensionLineColor()
        {
            NovaColorPicker cpUI = FindFirstObjectByType<NovaColorPicker>();

            if (cpUI == null)
                return;

            AppSettingsParameter.appDimensionLineColor = "#" + ColorUtility.ToHtmlStringRGB(DimensionLineColor.GetValue());
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        /// <summary>
        /// Same guard and "#RRGGBB" form as SetDimensionLineColor, applied to the dimension text
        /// color.
        /// </summary>
        public void SetDimensionTextColor()
        {
            NovaColorPicker cpUI = FindFirstObjectByType<NovaColorPicker>();

            if (cpUI == null)
                return;

            AppSettingsParameter.appDimensionTextColor = "#" + ColorUtility.ToHtmlStringRGB(DimensionTextColor.GetValue());
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        /// <summary>
        /// Same guard and "#RRGGBB" form, applied to the clearance line color.
        /// </summary>
        public void SetClearanceLineColor()
        {
            NovaColorPicker cpUI = FindFirstObjectByType<NovaColorPicker>();

            if (cpUI == null)
                return;

            AppSettingsParameter.appClearanceLineColor = "#" + ColorUtility.ToHtmlStringRGB(ClearanceLineColor.GetValue());
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        /// <summary>
        /// Same pattern, applied to the clearance text color.
        /// </summary>
        public void SetClearanceTextColor()
        {
            NovaColorPicker cpUI = FindFirstObjectByType<NovaColorPicker>();

            if (cpUI == null)
                return;

            AppSettingsParameter.appClearanceTextColor = "#" + ColorUtility.ToHtmlStringRGB(ClearanceTextColor.GetValue());
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        /// <summary>
        /// Same pattern, applied to the rigging line color.
        /// </summary>
        public void SetRiggingLineColor()
        {
            NovaColorPicker cpUI = FindFirstObjectByType<NovaColorPicker>();

            if (cpUI == null)
                return;

            AppSettingsParameter.appRiggingLineColor = "#" + ColorUtility.ToHtmlStringRGB(RiggingLineColor.GetValue());
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        /// <summary>
        /// Same pattern, applied to the rigging text color.
        /// </summary>
        public void SetRiggingTextColor()
        {
            NovaColorPicker cpUI = FindFirstObjectByType<NovaColorPicker>();

            if (cpUI == null)
                return;

            AppSettingsParameter.appRiggingTextColor = "#" + ColorUtility.ToHtmlStringRGB(RiggingTextColor.GetValue());
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.AppSettings(), GetUpdatedAppSettingsParameter());
        }

        /// <summary>
        /// Player prefs receive the integer from GetIntValue, while the grid receives the float
        /// from GetValue. OnEnable later restores the control from the stored integer.
        /// </summary>
        void OnGridThicknessChanged()
        {
            PlayerPrefsUtil.SetInt("gridThickness", GridThickness.GetIntValue());
            IXTELIXSingleton<IXTELIXGrid>.Instance.SetGridThickness(GridThickness.GetValue());
        }

        /// <summary>
        /// Sent as the float's ToString text. OnEnable reads GridSpacing back from
        /// SettingsManager's CurrentSettings, not from this key.
        /// </summary>
        void OnGridSpacingChanged(float value)
        {
            WebCallsUtil.SettingsEdited("GridSpacing", value.ToString());
        }

        /// <summary>
        /// Light and camera values take effect only by assignment to the resolved
        /// ISettingsComponent. Nothing is posted.
        /// </summary>
        void OnLightColorChanged(Color value)
        {
            IOC.Resolve<ISettingsComponent>().LightColor = value;
        }

        void OnMoveSmoothChanged(float value)
        {
            IOC.Resolve<ISettingsComponent>().FreeMovementSmoothSpeed = value;
        }

        void OnRotationSmoothChanged(float value)
        {
            IOC.Resolve<ISettingsComponent>().FreeRotationSmoothSpeed = value;
        }

        void OnZoomSpeedChanged(float value)
        {
            IOC.Resolve<ISettingsComponent>().ZoomSpeed = value;
        }

        /// <summary>
        /// Raises anything below 1 to 1, so 0 or -3 become 1 and 4 stays 4. There is no upper
        /// bound, and ValidateLineWidth applies the same rule.
        /// </summary>
        int ValidateTextSize(int textSize)
        {
            return textSize >= 1 ? textSize : 1;
        }

        int ValidateLineWidth(int lineWidth)
        {
            return lineWidth >= 1 ? lineWidth : 1;
        }

        /// <summary>
        /// Returns the shared object itself, not a copy, so a post carries whatever every handler
        /// has written into it so far.
        /// </summary>
        private AppSettingsParameter GetUpdatedAppSettingsParameter()
        {
            return AppSettingsParameter;
        }

        /// <summary>
        /// Base-class hook that returns the same shared object. Calling it can create that object
        /// through the lazy getter.
        /// </summary>
        public override AbstractParameter GetUpdatedParameter()
        {
            return AppSettingsParameter;
        }

        /// <summary>
        /// This name is also passed to ReceiveDataFromServer in OnEnable.
        /// </summary>
        public override string GetCommandName()
        {
            return "AppSettings";
        }

		private void HideFieldVisuals() {				
			foreach (NovaSamples.UIControls.TextField textField in textFields) {
				textField.HideAllVisuals ();
			}
		}

        /// <summary>
        /// Asks for confirmation first. Only the Yes button runs ResetToDefaults, and No closes the
        /// dialog.
        /// </summary>
        public void ResetListener()
        {
            DialogPopUp.CreateNew(strMessage:"Are you sure you want to reset to default settings?",strHeader:"Reset to defaults confirmation")
                .AddButton(()=>
                {
                    ResetToDefaults();
                }, "Yes")
                .AddCloseButton("No");
        }

        private void ResetToDefaults()
        {
            // Removes every key stored in Unity's PlayerPrefs, not only the ones this panel uses.
            // No control is refreshed here.
            PlayerPrefs.DeleteAll();
        }

        /// <summary>
        /// The Clear Cache button runs ClearCache, and Close dismisses the warning without changing
        /// anything.
        /// </summary>
        private void ClearCacheListener()
        {
            DialogPopUp.CreateNew(strMessage:"Clearing the cache may cause objects in the scene to appear improperly. It is recommended you restart the application after making this selection.", strHeader: "Warning")
                .AddButton(ClearCache, "Clear Cache")
                .AddClose("Close");
        }

        private void ClearCache()
        {
            // Unloads every loaded asset bundle together with the objects loaded from them before
            // the cache is cleared, because Caching.ClearCache does not delete bundles that are
            // still in use.
            AssetBundle.UnloadAllAssetBundles(true);
            Caching.ClearCache();
        }
    }
}
