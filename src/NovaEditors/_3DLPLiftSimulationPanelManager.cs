/*
 * Binds the lift-simulation menu's editors to a server-supplied LiftSimulationMenuParameter and
 * sends edits back. OnEnable subscribes to server, menu and top-bar events, wires most editors'
 * ValueChanged to SendUpdatesAtEndOfFrame and requests a refresh. UpdateMenu then shows or hides
 * each section from the parameter's visibility flags and fills the visible ones, and
 * GetUpdatedParameter copies editor values back for those same sections. Five toggles switch
 * crane-editing modes in EditCraneManager; while a mode is on, object-creation and crane-part
 * events re-apply the current selection. OnDisable undoes every subscription and turns off any
 * active edit mode.
 */
using Battlehub.RTEditor;
using Nova;
using NovaSamples.UIControls;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace NovaEditors
{
    /// <summary>
    /// For the LiftSimulation Menu, this script extends the NetworkedPanelManager, which connects to the webserver
    /// and adds additional listeners for the menu editors.
    /// </summary>
    public partial class _3DLPLiftSimulationPanelManager : NetworkedPanelManager
    {
        /// <summary>
        /// Backing field for PanelParameter; it stays null until UpdateMenu assigns it, and the
        /// property then supplies a freshly constructed parameter in its place.
        /// </summary>
        private LiftSimulationMenuParameter panelParameter;
        /// <summary>
        /// Filled in OnEnable with every TextField under this panel, inactive ones included.
        /// </summary>
        private TextField[] textFields;

        /// <summary>
        /// Whole-group containers; UpdateMenu activates or deactivates each one from a single
        /// visibility flag in the parameter.
        /// </summary>
        [Header("Menu Sub Sections")]
        [SerializeField] private Transform TowerSection;
        [SerializeField] private Transform JibSection;
        [SerializeField] private Transform VPCSection;
        [SerializeField] private Transform BoomSection;
        [SerializeField] private Transform LoadSection;
        [SerializeField] private Transform SampleButtons;

        //Tower
        [Header("Tower")]
        [SerializeField] private DropDownEditor TowerHeight;

        //Jib
        [Header("Jib")]
        [SerializeField] private DropDownEditor JibLength;

        //VPC Radius
        [Header("V P C")]
        [SerializeField] private NumberEditor VPCRadius;
        /// <summary>
        /// Its visibility is controlled by lockVPCVisible, separately from the VPC section as a
        /// whole.
        /// </summary>
        [SerializeField] private BoolEditor LockVPC;

        //Boom Angle
        [Header("Boom")]

        [SerializeField]
        private BoolEditor UseIntermediateBoomLengths;

        /// <summary>
        /// Only one of IntermediateBoomLength and BoomLengthDropdown is shown at a time, chosen by
        /// useInteredimateBoomLength, but GetUpdatedParameter reads both.
        /// </summary>
        [SerializeField]
        private NumberEditor IntermediateBoomLength;

        [SerializeField] private DropDownEditor BoomLengthDropdown;

        /// <summary>
        /// Text and visibility both come from the server (boomPercentages, boomPctDivisionVisible);
        /// nothing edits it locally.
        /// </summary>
        [SerializeField]
        private TextBlock BoomPercentages;

        //Angle Overide
        [SerializeField] private BoolEditor OverrideBoomAngle;

        //Angle
        [SerializeField] private NumberEditor BoomAngle;

        //Angle Dropdown
        [SerializeField] private DropDownEditor BoomAngleDropdown;

        //Show Crane Setup
        [SerializeField] private BoolEditor ShowCraneSetup;

        //Load Angle
        [Header("Load")]
        [SerializeField] private NumberEditor LoadAngle;

        // Load Rotation
        [SerializeField] private NumberEditor LoadRotation;

        // Load Rotates with Boom
        [SerializeField] private BoolEditor LoadRotatesWithBoom;

        //Tilt up lift
        [SerializeField] private BoolEditor TiltUpLift;

        /// <summary>
        /// Panel that SetUpTiltUpliftButtonListener moves to after sending.
        /// </summary>
        [SerializeField]
        private MenuPanelSelect tiltUpLiftPanel;

        /// <summary>
        /// Not stored in the menu parameter: it is read from SettingsManager and sent through its
        /// own web call in OnShowLoadChartRadiusChanged.
        /// </summary>
        [SerializeField]
        private BoolEditor ShowLoadChartRadius;

        [Header("Menu Buttons")]
        [SerializeField] private Button EditTowerButton;
        [SerializeField] private Button SetUpTiltUpliftButton;

        /// <summary>
        /// Each toggle switches one EditCraneManager mode on or off through its Toggle... handler.
        /// </summary>
        [Header("Edit Crane")]
        [SerializeField]
        private Toggle SetCraneLocation;
        [SerializeField]
        private Toggle SetBoomAngle;
        [SerializeField]
        private Toggle SetSwingAngle;
        [SerializeField]
        private Toggle SetCarrierAngle;
        [SerializeField]
        private Toggle MoveLoad;

        /// <summary>
        /// Resolved once in Awake; the toggle handlers and ToggleOffAllCraneEdits call it without a
        /// null check, so they throw if no EditCraneManager exists in the scene.
        /// </summary>
        private EditCraneManager EditCraneManager;

        //Properties
        private LiftSimulationMenuParameter PanelParameter { get { return panelParameter ?? (panelParameter = new LiftSimulationMenuParameter()); } set { panelParameter = value; } }

        /// <summary>
        /// Awake runs before OnEnable, so the manager is found before any toggle handler can fire.
        /// </summary>
        void Awake()
        {
            EditCraneManager = FindFirstObjectByType<EditCraneManager>();
        }

        private void OnEnable()
        {
            // The true argument includes inactive children, since sections may be hidden at this
            // point.
            textFields = GetComponentsInChildren<TextField>(true);

            // After any post to the server finishes, the menu is fetched again so the editors show
            // the values the server settled on.
            CommLineOut.PostToServerComplete += RequestServerUpdate;

            LiftSimulationMenuCommand.LiftSimulationMenuChanged += UpdateMenu;

            // Listeners are wired before the first request, so edits made once data arrives are
            // sent.
            SetupInputFieldListeners();
            RequestServerUpdate();

            EditTowerButton.Clicked += EditTowerButtonListener;
            SetUpTiltUpliftButton.Clicked += SetUpTiltUpliftButtonListener;

            TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;

            SetCraneLocation.Toggled += ToggleSetCraneLocation;
            SetBoomAngle.Toggled += ToggleSetBoomAngle;
            SetSwingAngle.Toggled += ToggleSetSwingAngle;
            SetCarrierAngle.Toggled += ToggleSetCarrierAngle;
            MoveLoad.Toggled += ToggleMoveLoad;
        }

        private void OnDisable()
        {
            LiftSimulationMenuCommand.LiftSimulationMenuChanged -= UpdateMenu;

            RemoveInputFieldListeners();

            CommLineOut.PostToServerComplete -= RequestServerUpdate;

            EditTowerButton.RemoveAllClickListeners();
            SetUpTiltUpliftButton.RemoveAllClickListeners();

            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;

            SetCraneLocation.Toggled -= ToggleSetCraneLocation;
            SetBoomAngle.Toggled -= ToggleSetBoomAngle;
            SetSwingAngle.Toggled -= ToggleSetSwingAngle;
            SetCarrierAngle.Toggled -= ToggleSetCarrierAngle;
            MoveLoad.Toggled -= ToggleMoveLoad;

            // Ends any active crane edit so no edit mode or ResetSelection subscription outlives
            // the panel.
            ToggleOffAllCraneEdits();
        }

        /// <summary>
        /// Add all the editors in this script to a listener that will call SendUpdatesAtEndOfFrame() when their value changes
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            TowerHeight.ValueChanged += SendUpdatesAtEndOfFrame;
            JibLength.ValueChanged += SendUpdatesAtEndOfFrame;
            VPCRadius.ValueChanged += SendUpdatesAtEndOfFrame;
            LockVPC.ValueChanged += SendUpdatesAtEndOfFrame;

            // This handler only swaps which boom-length editor is visible and sends nothing, so
            // the choice reaches the server with the next send triggered by another editor.
            UseIntermediateBoomLengths.ValueChanged += SetUseIntermediateBoomLengths;

            IntermediateBoomLength.ValueChanged += SendUpdatesAtEndOfFrame;
            BoomLengthDropdown.ValueChanged += SendUpdatesAtEndOfFrame;
            OverrideBoomAngle.ValueChanged += SendUpdatesAtEndOfFrame;
            BoomAngle.ValueChanged += SendUpdatesAtEndOfFrame;

            BoomAngleDropdown.ValueChanged += SendUpdatesAtEndOfFrame;
            ShowCraneSetup.ValueChanged += SendUpdatesAtEndOfFrame;

            LoadAngle.ValueChanged += SendUpdatesAtEndOfFrame;
            LoadRotation.ValueChanged += SendUpdatesAtEndOfFrame;
            LoadRotatesWithBoom.ValueChanged += SendUpdatesAtEndOfFrame;
            TiltUpLift.ValueChanged += SendUpdatesAtEndOfFrame;

            // Routed to its own handler because this flag goes through a separate web call, not
            // the menu parameter.
            ShowLoadChartRadius.ValueChanged += OnShowLoadChartRadiusChanged;
        }

        // Remove these listeners on disable
        public void RemoveInputFieldListeners()
        {
            // Must mirror SetupInputFieldListeners one for one; any handler left subscribed would
            // keep firing while the panel is disabled.
            TowerHeight.ValueChanged -= SendUpdatesAtEndOfFrame;
            JibLength.ValueChanged -= SendUpdatesAtEndOfFrame;
            VPCRadius.ValueChanged -= SendUpdatesAtEndOfFrame;
            LockVPC.ValueChanged -= SendUpdatesAtEndOfFrame;

            UseIntermediateBoomLengths.ValueChanged -= SetUseIntermediateBoomLengths;

            IntermediateBoomLength.ValueChanged -= SendUpdatesAtEndOfFrame;

            BoomLengthDropdown.ValueChanged -= SendUpdatesAtEndOfFrame;
            OverrideBoomAngle.ValueChanged -= SendUpdatesAtEndOfFrame;
            BoomAngle.ValueChanged -= SendUpdatesAtEndOfFrame;
            BoomAngleDropdown.ValueChanged -= SendUpdatesAtEndOfFrame;
            ShowCraneSetup.ValueChanged -= SendUpdatesAtEndOfFrame;

            LoadAngle.ValueChanged -= SendUpdatesAtEndOfFrame;
            LoadRotation.ValueChanged -= SendUpdatesAtEndOfFrame;
            LoadRotatesWithBoom.ValueChanged -= SendUpdatesAtEndOfFrame;
            TiltUpLift.ValueChanged -= SendUpdatesAtEndOfFrame;

            ShowLoadChartRadius.ValueChanged -= OnShowLoadChartRadiusChanged;
        }

        /// <summary>
        /// Called when the WebServer has data for this menu. We'll update the editor values.
        /// </summary>
        /// <param name="mSettings">LiftSimulationMenuParameter</param>
        public override void UpdateMenu(AbstractParameter mSettings)
        {
                // A parameter of another type throws InvalidCastException here; a null one is
                // stored as null, and the property then returns a fresh parameter.
                PanelParameter = (LiftSimulationMenuParameter)mSettings;

                // Editors are filled only for visible sections, so hidden sections keep older
                // values; GetUpdatedParameter likewise skips them.
                BoomSection.gameObject.SetActive(PanelParameter.boomGroupVisible);
                if (PanelParameter.boomGroupVisible)
                {
                    BoomPercentages.gameObject.SetActive(PanelParameter.boomPctDivisionVisible);
                    UseIntermediateBoomLengths.gameObject.SetActive(PanelParameter.intermediateBoomLengthVisible);
                    // Exactly one of the two boom-length editors is shown: the number field when
                    // useInteredimateBoomLength is true, the dropdown otherwise.
                    IntermediateBoomLength.gameObject.SetActive(PanelParameter.useInteredimateBoomLength);
                    BoomLengthDropdown.gameObject.SetActive(!PanelParameter.useInteredimateBoomLength);

                    IntermediateBoomLength.SetValue(PanelParameter.boomLength);

                    OverrideBoomAngle.gameObject.SetActive(PanelParameter.overrideBoomAngleVisible);
                    // With overrideBoomAngle set, the angle is chosen from a dropdown instead of
                    // typed as a number.
                    BoomAngle.gameObject.SetActive(!PanelParameter.overrideBoomAngle);
                    BoomAngleDropdown.gameObject.SetActive(PanelParameter.overrideBoomAngle);

                  
                    BoomPercentages.Text = PanelParameter.boomPercentages;
                    OverrideBoomAngle.SetValue(PanelParameter.overrideBoomAngle);
                    // Rounds to two decimals: 45.678 becomes RoundToInt(4567.8) = 4568, then 4568
                    // / 100 = 45.68.
                    BoomAngle.SetValue(Mathf.RoundToInt(PanelParameter.boomAngle * 100f) / 100f);
                    // Options are replaced before the index is applied, so the index points into
                    // the new list.
                    BoomAngleDropdown.SetOptions(PanelParameter.lstBoomAngles);
                    BoomAngleDropdown.SetValue(PanelParameter.currentBoomAngleIndex);
                    ShowCraneSetup.SetValue(PanelParameter.showCraneSetup);

                    UseIntermediateBoomLengths.SetValue(PanelParameter.useInteredimateBoomLength);
                    // Same order as the angle dropdown: new options first, then the selected
                    // index.
                    BoomLengthDropdown.SetOptions(PanelParameter.lstBoomLength);
                    BoomLengthDropdown.SetValue(PanelParameter.currentBoomLengthIndex);
                }

                TowerSection.gameObject.SetActive(PanelParameter.towerUIGroupVisible);
                if (PanelParameter.towerUIGroupVisible)
                {
                    TowerHeight.SetOptions(PanelParameter.lstTowerHeights);
                    TowerHeight.SetValue(PanelParameter.currentTowerHeightIndex);
                }

                VPCSection.gameObject.SetActive(PanelParameter.vpcIsVisible);
                if (PanelParameter.vpcIsVisible)
                {
                    VPCRadius.SetValue(PanelParameter.vpcRadius);
                    LockVPC.gameObject.SetActive(PanelParameter.lockVPCVisible);
                    LockVPC.SetValue(PanelParameter.lockVPC);
                }

                JibSection.gameObject.SetActive(PanelParameter.jibUIGroupVisible);
                if (PanelParameter.jibUIGroupVisible)
                {
                    JibLength.SetOptions(PanelParameter.lstJibLength);
                    JibLength.SetValue(PanelParameter.currentJibLengthIndex);
                }

                LoadSection.gameObject.SetActive(PanelParameter.canEditLoadContols);
                if (PanelParameter.canEditLoadContols)
                {
                    LoadAngle.SetValue(PanelParameter.loadAngle);
                    LoadRotation.SetValue(PanelParameter.loadRotation);
                    LoadRotatesWithBoom.SetValue(PanelParameter.rotatesWithBoom);
                    TiltUpLift.SetValue(PanelParameter.tiltup);
                }

                // Tilt-up editing and its setup button are offered only when no sub-app is active,
                // whatever canEditLoadContols says.
                TiltUpLift.gameObject.SetActive(IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps.None);
                SetUpTiltUpliftButton.gameObject.SetActive(IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps.None);

                // Comes from local settings, not from the server parameter.
                ShowLoadChartRadius.SetValue(SettingsManager.Instance.ShowLoadChartRadius);

                // Looked up on every update; when a top/bottom bar exists it is asked to refresh
                // as well.
                TopAndBottomBar bar = FindObjectOfType<TopAndBottomBar>();
                if (null != bar)
                {
                    bar.RequestServerUpdate();
                }
        }

        public override string GetURI()
        {
            // The URI is keyed by the current lift plan ID.
            return URILibrary.LiftSimulation(URILibrary.CurrentLiftPlanID);
        }

        public override string GetCommandName()
        {
            // Resolves to the string "LiftSimulationMenuCommand".
            return nameof(LiftSimulationMenuCommand);
        }

        /// <summary>
        /// Gets the current values from the screen and setup the object to send back to the server.
        /// If valid data, return it. if null then nothing is returned to the server.
        /// </summary>
        /// <returns> AbsractParameter of LiftSimulationMenuParameter</returns>
        public override AbstractParameter GetUpdatedParameter()
        {
            // Visibility flags come from the last server parameter; fields of hidden sections are
            // left as the server sent them.
            if (PanelParameter.boomGroupVisible)
            {
                PanelParameter.overrideBoomAngle = OverrideBoomAngle.GetValue();
                PanelParameter.boomAngle = BoomAngle.GetValue();
                PanelParameter.currentBoomAngleIndex = BoomAngleDropdown.GetValue().index;
                PanelParameter.showCraneSetup = ShowCraneSetup.GetValue();

                PanelParameter.useInteredimateBoomLength = UseIntermediateBoomLengths.GetValue();
                // Keeps the server's visibility of the intermediate option, as applied to its
                // editor in UpdateMenu.
                PanelParameter.intermediateBoomLengthVisible = UseIntermediateBoomLengths.gameObject.activeSelf;
                PanelParameter.currentBoomLengthIndex = BoomLengthDropdown.GetValue().index;
                // Both the dropdown index and the typed length are sent; useInteredimateBoomLength
                // above records which one is in use.
                PanelParameter.boomLength = IntermediateBoomLength.GetValue();
            }

            if (PanelParameter.towerUIGroupVisible)
            {
                PanelParameter.currentTowerHeightIndex = TowerHeight.GetValue().index;
            }

            if (PanelParameter.vpcIsVisible)
            {
                PanelParameter.vpcRadius = VPCRadius.GetValue();
                PanelParameter.lockVPC = LockVPC.GetValue();
            }

            if (PanelParameter.jibUIGroupVisible)
            {
                PanelParameter.currentJibLengthIndex = JibLength.GetValue().index;
            }

            if (PanelParameter.canEditLoadContols)
            {
                PanelParameter.loadAngle = LoadAngle.GetValue();
                PanelParameter.loadRotation = LoadRotation.GetValue();
                PanelParameter.rotatesWithBoom = LoadRotatesWithBoom.GetValue();
                PanelParameter.tiltup = TiltUpLift.GetValue();
            }

            // Each time the parameter is gathered, selections are cleared and all crane-edit modes
            // are ended before the data goes out.
            IXTELIXSingleton<A1ABHEventController>.Instance.OutlineManager.ClearSelections();
            IXTELIXSingleton<A1ABHEventController>.Instance.UnSelectAll();
            ToggleOffAllCraneEdits();

            // Returns the same instance held in panelParameter, changed in place.
            return PanelParameter;
        }


        /// <summary>
        /// Turn the intermediate boom length ON / OFF
        /// </summary>
        private void SetUseIntermediateBoomLengths()
        {
            // When the server hides the intermediate option, toggling it leaves both editors as
            // UpdateMenu set them.
            if (!PanelParameter.intermediateBoomLengthVisible) { return; }

            IntermediateBoomLength.gameObject.SetActive(UseIntermediateBoomLengths.GetValue());
            BoomLengthDropdown.gameObject.SetActive(!UseIntermediateBoomLengths.GetValue());
        }

        private void OnShowLoadChartRadiusChanged()
        {
            // The chart radius is recomputed only when the flag turns on; turning it off just
            // sends the new value.
            if (ShowLoadChartRadius.GetValue())
            {
                ChartRadius.UpdateChartRadius();
            }

            // Sends the flag through a generic web call under the crane display settings API,
            // independent of this menu's parameter.
            WebCallsUtil.GenericCall(CraneDisplaySettingsParameter.MyAPIName, "ShowLoadChartRadius", ShowLoadChartRadius.GetValue());
        }

        public void SetUpTiltUpliftButtonListener()
        {
            // Sends pending edits first, then moves to the tilt-up panel.
            SendThenMoveTo(tiltUpLiftPanel);
        }

        /// <summary>
        /// The tower (mast) length is chosen on the crane configuration page.
        /// </summary>
        public void EditTowerButtonListener()
        {
            // Sends pending edits, then loads the crane configuration menu, where tower height is
            // set.
            SendServerUpdates(GlobalSettings.MenuData.CraneConfiguration.LoadMenu);
        }

        /// <summary>
        /// Each toggle handler clears outlines, adds or removes the ResetSelection subscriptions,
        /// then switches its mode; each call with true adds one more subscription and each false
        /// removes one, so on/off calls must stay balanced.
        /// </summary>
        private void ToggleMoveLoad(Toggle toggle, bool value)
        {
            IXTELIXSingleton<A1ABHEventController>.Instance.OutlineManager.ClearSelections();
            AddListeners(value);
            EditCraneManager.ToggleMoveLoad(value);
        }

        private void ToggleSetCarrierAngle(Toggle toggle, bool value)
        {
            IXTELIXSingleton<A1ABHEventController>.Instance.OutlineManager.ClearSelections();
            AddListeners(value);
            EditCraneManager.ToggleRotateCarrierAngle(value);
        }

        private void ToggleSetSwingAngle(Toggle toggle, bool value)
        {
            IXTELIXSingleton<A1ABHEventController>.Instance.OutlineManager.ClearSelections();
            AddListeners(value);
            EditCraneManager.ToggleRotateSwingAngle(value);
        }

        private void ToggleSetBoomAngle(Toggle toggle, bool value)
        {
            IXTELIXSingleton<A1ABHEventController>.Instance.OutlineManager.ClearSelections();
            AddListeners(value);
            EditCraneManager.ToggleMoveBoom(value);
        }

        private void ToggleSetCraneLocation(Toggle toggle, bool value)
        {
            IXTELIXSingleton<A1ABHEventController>.Instance.OutlineManager.ClearSelections();
            AddListeners(value);
            EditCraneManager.ToggleMoveCrane(value);            
        }

        /// <summary>
        /// Only modes that are on are switched off, and each one removes exactly the one
        /// ResetSelection subscription its handler added.
        /// </summary>
        private void ToggleOffAllCraneEdits()
        {
            if (SetCraneLocation.ToggledOn)
            {
                EditCraneManager.ToggleMoveCrane(false);
                AddListeners(false);
                SetCraneLocation.ToggledOn = false;
            }

            if (SetBoomAngle.ToggledOn)
            {
                EditCraneManager.ToggleMoveBoom(false);
                AddListeners(false);
                SetBoomAngle.ToggledOn = false;
            }

            if (SetSwingAngle.ToggledOn)
            {
                EditCraneManager.ToggleRotateSwingAngle(false);
                AddListeners(false);
                SetSwingAngle.ToggledOn = false;
            }

            if (SetCarrierAngle.ToggledOn)
            {
                EditCraneManager.ToggleRotateCarrierAngle(false);
                AddListeners(false);
                SetCarrierAngle.ToggledOn = false;
            }

            if (MoveLoad.ToggledOn)
            {
                EditCraneManager.ToggleMoveLoad(false);
                AddListeners(false);
                MoveLoad.ToggledOn = false;
            }
        }

        /// <summary>
        /// Subscribes ResetSelection to object creation and crane-part parameter changes while a
        /// crane-edit mode is active.
        /// </summary>
        private void AddListeners(bool listen)
        {
            if (listen)
            {
                AddObjectCommand.ObjectCreated += ResetSelection;
                CranePartLogic.ParameterSet += ResetSelection;
            }
            else
            {
                AddObjectCommand.ObjectCreated -= ResetSelection;
                CranePartLogic.ParameterSet -= ResetSelection;
            }
        }

        /// <summary>
        /// Adapts the ObjectCreated signature; both arguments are ignored.
        /// </summary>
        private void ResetSelection(GameObject @object, BaseObjectSettingsParameter parameter)
        {
            ResetSelection();
        }

        /// <summary>
        /// Adapts the ParameterSet signature; the crane part is ignored.
        /// </summary>
        private void ResetSelection(CranePartLogic logic)
        {
            ResetSelection();
        }

        private void ResetSelection()
        {
            // Copies the selection into a new list first, so the objects to reselect are kept
            // whatever UnSelectAll does to selectedObjects.
            List<GameObject> lstCurrentSelection = new List<GameObject>(IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects);
            IXTELIXSingleton<A1ABHEventController>.Instance.UnSelectAll();
            IXTELIXSingleton<A1ABHEventController>.Instance.OutlineManager.ClearSelections();
            // Unity's overloaded != treats destroyed objects as null, so anything destroyed since
            // selection is dropped before reselecting.
            IXTELIXSingleton<A1ABHEventController>.Instance.SelectObjects(lstCurrentSelection.Where(g => g != null).ToList());
        }
    }
}
