/*
 * Drives the lift simulation side panel. It binds tower, jib, VPC, boom, load and clearance
 * editors to plain backing properties, fills them from a LiftSimulationMenuParameter, and copies
 * edited values back into that same object. Init binds the editors, wires their end-edit
 * listeners, clears the panel and calls RequestServerUpdate. UpdateMenu then caches the incoming
 * parameter, shows or hides each section from its visibility flags, and loads values into the
 * properties and dropdowns. Nearly every editor callback only calls the inherited
 * SendUpdatesAtEndOfFrame, and GetUpdatedParameter writes the visible groups back. The load chart
 * radius toggle instead is read from SettingsManager and reported through its own web call.
 */
using TalraRix.Scripts.Common;
using Battlehub.RTEditor;
using Battlehub.Utils;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Battlehub.RTEditor
{
    /// <summary>
    /// Each editor field is paired with a backing property. CreateProperties binds the editor to
    /// that property, so UpdateMenu writes values by setting the property, and GetUpdatedParameter
    /// reads them back the same way.
    /// </summary>
    public class _3DLPLiftSimulationPanelManager : NetworkedPanelManager
    {
        /// <summary>
        /// Holds the last object passed to UpdateMenu. GetUpdatedParameter changes and returns this
        /// same instance. It is null until UpdateMenu runs, so GetUpdatedParameter and
        /// SetUseIntermediateBoomLengths need UpdateMenu to have run first.
        /// </summary>
        LiftSimulationMenuParameter panelParameter;

        [Header("Tower")]
        [SerializeField]
        private Transform m_TowerSection;
        [SerializeField]
        private DropDownEditor m_TowerHeight;

        /// <summary>
        /// Holds the selected dropdown index, not a height. GetUpdatedParameter copies it into
        /// currentTowerHeightIndex, and UpdateMenu sets the index through the editor instead of
        /// through this property.
        /// </summary>
        private int towerHeight;
        public int TowerHeight { get => towerHeight; set => towerHeight = value; }

        [Header("Jib")]
        [SerializeField]
        private Transform m_JibSection;
        [SerializeField]
        private DropDownEditor m_JibLength;
        /// <summary>
        /// Holds a dropdown index. GetUpdatedParameter copies it into currentJibLengthIndex.
        /// </summary>
        private int jibLength;
        public int JibLength { get => jibLength; set => jibLength = value; }

        [Header("VPC")]
        [SerializeField]
        private Transform m_vpcSection;
        [SerializeField]
        private FeetMetersFloatEditor m_vpcRadius;
        private float vpcRadius;
        public float VPCRadius { get => vpcRadius; set => vpcRadius = value; }

       
        [SerializeField]
        private BoolEditor m_lockVPCRadius;
        /// <summary>
        /// UpdateMenu hides or shows this toggle from lockVPCVisible while still loading lockVPC,
        /// so the value is kept even when the toggle is hidden.
        /// </summary>
        private bool lockVPCRadius;
        public bool LockVPCRadius { get => lockVPCRadius; set => lockVPCRadius = value; }

        [Header("Boom")]
        [SerializeField]
        private Transform m_boomSection;
        [SerializeField]
        private TextMeshProUGUI m_boomPercentages;

        [SerializeField]
        private BoolEditor m_UseIntermediateBoomLengths;
        private bool useIntermediateBoomLengths;
        /// <summary>
        /// Decides which length editor is visible and which length value is sent back as
        /// boomLength.
        /// </summary>
        public bool UseIntermediateBoomLengths { get => useIntermediateBoomLengths; set => useIntermediateBoomLengths = value; }

        [SerializeField]
        private FeetMetersFloatEditor m_IntermediateBoomLengths;
        /// <summary>
        /// UpdateMenu seeds this and BoomLength from the same boomLength value, so the length shown
        /// is the same whichever editor is active.
        /// </summary>
        private float intermediateBoomLengths;
        public float IntermediateBoomLengths { get => intermediateBoomLengths; set => intermediateBoomLengths = value; }

        [SerializeField]
        private DropDownEditor m_BoomLengthDropdown;
        /// <summary>
        /// Holds a dropdown index. GetUpdatedParameter copies it into currentBoomLengthIndex.
        /// </summary>
        private int boomLengthDropDown;
        public int BoomLengthDropDown { get => boomLengthDropDown; set => boomLengthDropDown = value; }


        [SerializeField]
        private FeetMetersFloatEditor m_BoomLength;
        /// <summary>
        /// Sent as boomLength only while UseIntermediateBoomLengths is false. Otherwise
        /// IntermediateBoomLengths is sent.
        /// </summary>
        private float boomLength;
        public float BoomLength { get => boomLength; set => boomLength = value; }

        [SerializeField]
        private BoolEditor m_OverrideBoomAngle;
        /// <summary>
        /// Picks which angle editor UpdateMenu shows. True shows the angle dropdown and hides the
        /// free angle field, and false does the reverse.
        /// </summary>
        private bool overrideBoomAngles;
        public bool OverrideBoomAngles { get => overrideBoomAngles; set => overrideBoomAngles = value; }

        [SerializeField]
        private AngleFloatEditor m_BoomAngle;
        /// <summary>
        /// UpdateMenu rounds this to two decimals when loading it. GetUpdatedParameter sends it
        /// back as it stands.
        /// </summary>
        private float boomAngle;
        public float BoomAngle { get => boomAngle; set => boomAngle = value; }

        [SerializeField]
        private DropDownEditor m_BoomAngleDropDown;
        /// <summary>
        /// Holds a dropdown index. GetUpdatedParameter copies it into currentBoomAngleIndex.
        /// </summary>
        private int boomAngleDropDown;
        public int BoomAngleDropDown { get => boomAngleDropDown; set => boomAngleDropDown = value; }

        [SerializeField]
        private BoolEditor m_ShowCraneSetup;
        private bool showCraneSetup;
        public bool ShowCraneSetup { get => showCraneSetup; set => showCraneSetup = value; }

        [Header("Load")]
        [SerializeField]
        private Transform m_loadSection;
        [SerializeField]
        private AngleFloatEditor m_LoadAngle;
        private float loadAngle;
        public float LoadAngle { get => loadAngle; set => loadAngle = value; }

        [SerializeField]
        private AngleFloatEditor m_LoadRotation;
        private float loadRotation;
        public float LoadRotation { get => loadRotation; set => loadRotation = value; }

        [SerializeField]
        private BoolEditor m_LoadRotatesWithBoom;
        private bool loadRotatesWithBoom;
        public bool LoadRotatesWithBoom { get => loadRotatesWithBoom; set => loadRotatesWithBoom = value; }

        [SerializeField]
        private BoolEditor m_TiltUpLift;
        private bool tiltUpLift;
        public bool TiltUpLift { get => tiltUpLift; set => tiltUpLift = value; }

        /// <summary>
        /// Its visibility follows the same sub-app check as the tilt-up toggle in UpdateMenu.
        /// </summary>
        [SerializeField]
        private Button setupTiltLiftButton;

        [Header("Clearances")]
        [SerializeField]
        private Transform m_clearanceSection;
        [SerializeField]
        private BoolEditor m_CheckCraneToObstruction;
        private bool checkCraneToObstruction;
        public bool CheckCraneToObstruction { get => checkCraneToObstruction; set => checkCraneToObstruction = value; }

        [SerializeField]
        private BoolEditor m_CheckCraneToCrane;
        private bool checkCraneToCrane;
        public bool CheckCraneToCrane { get => checkCraneToCrane; set => checkCraneToCrane = value; }

        [SerializeField]
        private BoolEditor m_ShowLoadChartRadius;
        /// <summary>
        /// Not carried in the menu parameter. UpdateMenu reads it from SettingsManager, and
        /// OnShowLoadChartRadiusChanged reports changes separately.
        /// </summary>
        private bool showLoadChartRadius;
        public bool ShowLoadChartRadius { get => showLoadChartRadius; set => showLoadChartRadius = value; }

        /// <summary>
        /// Binds each editor to one property through a strongly typed PropertyInfo, together with a
        /// localization key and a fallback label. base.CreateProperties runs first. Two dropdowns
        /// share the label "Boom Length:" and two share "Boom Angle:", but each pair is bound to
        /// separate properties.
        /// </summary>
        public override void CreateProperties()
        {
            base.CreateProperties();
            m_TowerHeight.CreateProperty(this, Strong.PropertyInfo((_3DLPLiftSimulationPanelManager x) => x.TowerHeight), m_localization, "ID_RTEditor_3DLPLiftSimulationPanelManager_TowerHeight", "Tower Height:");
            m_JibLength.CreateProperty(this, Strong.PropertyInfo((_3DLPLiftSimulationPanelManager x) => x.JibLength), m_localization, "ID_RTEditor_3DLPLiftSimulationPanelManager_JibLength", "Jib Length:");
            m_vpcRadius.CreateProperty(this, Strong.PropertyInfo((_3DLPLiftSimulationPanelManager x) => x.VPCRadius), m_localization, "ID_RTEditor_3DLPLiftSimulationPanelManager_VPCRadius", "VPC Radius:");
            m_lockVPCRadius.CreateProperty(this, Strong.PropertyInfo((_3DLPLiftSimulationPanelManager x) => x.LockVPCRadius), m_localization, "ID_RTEditor_3DLPLiftSimulationPanelManager_LockVPCRadius", "Lock VPC Radius:");
            m_UseIntermediateBoomLengths.CreateProperty(this, Strong.PropertyInfo((_3DLPLiftSimulationPanelManager x) => x.UseIntermediateBoomLengths), m_localization, "ID_RTEditor_3DLPLiftSimulationPanelManager_UseIntermediateBoomLengths", "Use Intermediate Boom Lengths:");
            // The intermediate length editor and the length dropdown are bound to different
            // properties. UpdateMenu and SetUseIntermediateBoomLengths keep only one of them
            // visible at a time.
            m_IntermediateBoomLengths.CreateProperty(this, Strong.PropertyInfo((_3DLPLiftSimulationPanelManager x) => x.IntermediateBoomLengths), m_localization, "ID_RTEditor_3DLPLiftSimulationPanelManager_IntermediateBoomLengths", "Boom Lengths:");
            m_BoomLengthDropdown.CreateProperty(this, Strong.PropertyInfo((_3DLPLiftSimulationPanelManager x) => x.BoomLengthDropDown), m_localization, "ID_RTEditor_3DLPLiftSimulationPanelManager_BoomLengthDropDown", "Boom Length:");
            m_BoomLength.CreateProperty(this, Strong.PropertyInfo((_3DLPLiftSimulationPanelManager x) => x.BoomLength), m_localization, "ID_RTEditor_3DLPLiftSimulationPanelManager_BoomLength", "Boom Length:");
            m_OverrideBoomAngle.CreateProperty(this, Strong.PropertyInfo((_3DLPLiftSimulationPanelManager x) => x.OverrideBoomAngles), m_localization, "ID_RTEditor_3DLPLiftSimulationPanelManager_OverrideBoomAngles", "Override Boom Angles:");
            m_BoomAngle.CreateProperty(this, Strong.PropertyInfo((_3DLPLiftSimulationPanelManager x) => x.BoomAngle), m_localization, "ID_RTEditor_3DLPLiftSimulationPanelManager_BoomAngle", "Boom Angle:");
            m_BoomAngleDropDown.CreateProperty(this, Strong.PropertyInfo((_3DLPLiftSimulationPanelManager x) => x.BoomAngleDropDown), m_localization, "ID_RTEditor_3DLPLiftSimulationPanelManager_BoomAngleDropDown", "Boom Angle:");

            m_ShowCraneSetup.CreateProperty(this, Strong.PropertyInfo((_3DLPLiftSimulationPanelManager x) => x.ShowCraneSetup), m_localization, "ID_RTEditor_3DLPLiftSimulationPanelManager_ShowCraneSetup", "Show Crane Setup:");

            //load section
            m_LoadAngle.CreateProperty(this, Strong.PropertyInfo((_3DLPLiftSimulationPanelManager x) => x.LoadAngle), m_localization, "ID_RTEditor_3DLPLiftSimulationPanelManager_LoadAngle", "Load Angle:");
            m_LoadRotation.CreateProperty(this, Strong.PropertyInfo((_3DLPLiftSimulationPanelManager x) => x.LoadRotation), m_localization, "ID_RTEditor_3DLPLiftSimulationPanelManager_LoadRotation", "Load Rotation:");
            m_LoadRotatesWithBoom.CreateProperty(this, Strong.PropertyInfo((_3DLPLiftSimulationPanelManager x) => x.LoadRotatesWithBoom), m_localization, "ID_RTEditor_3DLPLiftSimulationPanelManager_LoadRotatesWithBoom", "Load Rotates with Boom:");
            m_TiltUpLift.CreateProperty(this, Strong.PropertyInfo((_3DLPLiftSimulationPanelManager x) => x.TiltUpLift), m_localization, "ID_RTEditor_3DLPLiftSimulationPanelManager_TiltUpLift", "Tilt-Up Lift:");

            //clearances
            m_CheckCraneToObstruction.CreateProperty(this, Strong.PropertyInfo((_3DLPLiftSimulationPanelManager x) => x.CheckCraneToObstruction), m_localization, "ID_RTEditor_3DLPLiftSimulationPanelManager_CheckCraneToObstruction", "Check Crane-to-Obstruction Clearances:");
            m_CheckCraneToCrane.CreateProperty(this, Strong.PropertyInfo((_3DLPLiftSimulationPanelManager x) => x.CheckCraneToCrane), m_localization, "ID_RTEditor_3DLPLiftSimulationPanelManager_CheckCraneToCranea", "Check Crane-to-Crane Clearances:");
            m_ShowLoadChartRadius.CreateProperty(this, Strong.PropertyInfo((_3DLPLiftSimulationPanelManager x) => x.ShowLoadChartRadius), m_localization, "ID_RTEditor__3DLPLiftSimulationPanelManager__3DLPLiftSimulationPanelManager", "Show Load Chart Radius: ");

        }
        /// <summary>
        /// Order matters. Editors are bound before listeners are attached, the panel is cleared,
        /// and only then is a server update requested. Values that arrive later therefore land in
        /// editors that are already bound.
        /// </summary>
        public override void Init()
        {
           
            base.Init();
            // Marks the LiftSimulation entry as the selected item in the shared menu dialog.
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.LPMenuDialog.FindAndShowMenuSelected("LiftSimulation");
            CreateProperties();
            SetupInputFieldListeners();
            ClearPanel();
            RequestServerUpdate();
        }

        /// <summary>
        /// The body is empty, so this override runs no base-class teardown.
        /// </summary>
        public override void OnDestroy()
        {
            
        }
        /// <summary>
        /// This override and the three after it only forward to the base class and add nothing of
        /// their own.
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
        /// Rebuilds the panel from a fresh parameter. Each section's root is toggled from its flag,
        /// and its editors are filled only while it is visible. Hidden sections keep their previous
        /// property values, and GetUpdatedParameter likewise leaves their parameter fields
        /// untouched.
        /// </summary>
        public override void UpdateMenu(AbstractParameter mSettings)
        {
            // The cast throws InvalidCastException for any other AbstractParameter type. A null
            // argument passes the cast but throws NullReferenceException at the first flag read.
            panelParameter = (LiftSimulationMenuParameter)mSettings;

            //render Boom section
            m_boomSection.gameObject.SetActive(panelParameter.boomGroupVisible);
            if (panelParameter.boomGroupVisible)
            {
                // The percentage text and the intermediate toggle each have their own flag. The
                // intermediate field and the length dropdown are exclusive, both driven by
                // useInteredimateBoomLength.
                m_boomPercentages.gameObject.SetActive(panelParameter.boomPctDivisionVisible);
                m_UseIntermediateBoomLengths.gameObject.SetActive(panelParameter.intermediateBoomLengthVisible);
                m_IntermediateBoomLengths.gameObject.SetActive(panelParameter.useInteredimateBoomLength);
                m_BoomLengthDropdown.gameObject.SetActive(!panelParameter.useInteredimateBoomLength);
                // The panel properties are set and the bound editors show them. Setting them
                // does not send anything back.
                BoomLength = panelParameter.boomLength;
                IntermediateBoomLengths = panelParameter.boomLength;

                m_OverrideBoomAngle.gameObject.SetActive(panelParameter.overrideBoomAngleVisible);
                // These two are an inverse pair. overrideBoomAngle true shows the dropdown, and
                // false shows the free angle field.
                m_BoomAngle.gameObject.SetActive(! panelParameter.overrideBoomAngle) ;
                m_BoomAngleDropDown.gameObject.SetActive(panelParameter.overrideBoomAngle) ;
                m_boomPercentages.text = panelParameter.boomPercentages;

                OverrideBoomAngles = panelParameter.overrideBoomAngle;
                // Rounds to two decimal places. For example, 37.456 becomes 3745.6, which rounds
                // to 3746, and dividing by 100.0f gives back 37.46. The float literal keeps the
                // fraction that integer division would drop.
                BoomAngle = Mathf.RoundToInt(panelParameter.boomAngle * 100.0f) / 100.0f;
                // The options are replaced before the index is applied, so the index refers to the
                // new list. The length dropdown and the tower and jib dropdowns follow the same
                // order.
                m_BoomAngleDropDown.UpdateOptions(panelParameter.lstBoomAngles);
                m_BoomAngleDropDown.LinkedSetInputField(panelParameter.currentBoomAngleIndex);
                ShowCraneSetup = panelParameter.showCraneSetup;
                UseIntermediateBoomLengths = panelParameter.useInteredimateBoomLength;
                m_BoomLengthDropdown.UpdateOptions(panelParameter.lstBoomLength);
                m_BoomLengthDropdown.LinkedSetInputField(panelParameter.currentBoomLengthIndex);
            }

            //render tower section
            m_TowerSection.gameObject.SetActive(panelParameter.towerUIGroupVisible);
            // Only the options and the selected index are pushed. The TowerHeight property is not
            // assigned here.
            if (panelParameter.towerUIGroupVisible)
            {
                m_TowerHeight.UpdateOptions(panelParameter.lstTowerHeights);
                m_TowerHeight.LinkedSetInputField(panelParameter.currentTowerHeightIndex);
            }

            //render VPC Section
            m_vpcSection.gameObject.SetActive( panelParameter.vpcIsVisible);
            // The lock toggle can be hidden while the radius field stays visible. Its value is
            // still loaded from lockVPC.
            if (panelParameter.vpcIsVisible)
            {
                VPCRadius = panelParameter.vpcRadius;
                m_lockVPCRadius.gameObject.SetActive(panelParameter.lockVPCVisible);
                LockVPCRadius = panelParameter.lockVPC;
            }

            //render the jib section
            m_JibSection.gameObject.SetActive(panelParameter.jibUIGroupVisible);
            if (panelParameter.jibUIGroupVisible)
            {
                m_JibLength.UpdateOptions(panelParameter.lstJibLength);
                m_JibLength.LinkedSetInputField(panelParameter.currentJibLengthIndex);     
            }

            //render the load section
            m_loadSection.gameObject.SetActive(panelParameter.canEditLoadContols);
            // Load values are loaded only when load controls are editable. GetUpdatedParameter
            // uses the same flag to decide whether to write them back.
            if (panelParameter.canEditLoadContols)
            {
                LoadAngle = panelParameter.loadAngle;
                LoadRotation = panelParameter.loadRotation;
                LoadRotatesWithBoom = panelParameter.rotatesWithBoom;
                TiltUpLift = panelParameter.tiltup;
            }
            // Set on every call, outside the load-section branch. The tilt-up toggle and its setup
            // button depend only on no sub-app being active, not on canEditLoadContols.
            m_TiltUpLift.gameObject.SetActive(DoNotDestroyData.Instance.ActiveSubApp == SubApps.None);
            setupTiltLiftButton.gameObject.SetActive(DoNotDestroyData.Instance.ActiveSubApp == SubApps.None);


            // Clearance flags are loaded only while the section is visible, the same condition
            // GetUpdatedParameter uses.
            m_clearanceSection.gameObject.SetActive(panelParameter.clearancesVisible);
            if (panelParameter.clearancesVisible)
            {
                CheckCraneToObstruction = panelParameter.checkCraneToObstructionClearances;
                CheckCraneToCrane = panelParameter.checkCraneToCraneClearances;
            }

            // Loaded on every call, whatever the section flags are, because this value comes from
            // SettingsManager rather than from the parameter.
            ShowLoadChartRadius = SettingsManager.Instance.ShowLoadChartRadius;

            // FindObjectOfType searches the scene on every UpdateMenu call. When no
            // TopAndBottomBar exists, its refresh is simply skipped.
            TopAndBottomBar topAndBottomBar = FindObjectOfType<TopAndBottomBar>();
            if(null != topAndBottomBar)
            {
                topAndBottomBar.RequestServerUpdate();
            }
        }

        /// <summary>
        /// Builds the resource path from URILibrary.CurrentLiftPlanID as it stands when called.
        /// </summary>
        public override string GetURI()
        {
            return URILibrary.LiftSimulation(URILibrary.CurrentLiftPlanID);
        }

        /// <summary>
        /// Returns a fixed command name for this panel.
        /// </summary>
        public override string GetCommandName()
        {
            return "LiftSimulationMenuCommand";
        }

        /// <summary>
        /// Copies the editor-backed properties into the cached panelParameter group by group and
        /// returns that same instance. Groups hidden by the last UpdateMenu keep the values they
        /// arrived with. ShowLoadChartRadius is never written here.
        /// </summary>
        public override AbstractParameter GetUpdatedParameter()
        {
            if (panelParameter.boomGroupVisible)
            {
                panelParameter.overrideBoomAngle = OverrideBoomAngles;
                panelParameter.boomAngle = BoomAngle;
                panelParameter.currentBoomAngleIndex = BoomAngleDropDown;
                panelParameter.showCraneSetup = ShowCraneSetup;
                panelParameter.useInteredimateBoomLength = UseIntermediateBoomLengths;
                // This reports whether the intermediate length toggle is shown. It stays true
                // while SetUseIntermediateBoomLengths swaps the length fields locally.
                panelParameter.intermediateBoomLengthVisible = m_UseIntermediateBoomLengths.gameObject.activeSelf;
                panelParameter.currentBoomLengthIndex = BoomLengthDropDown;
                // Only the active length editor's value is sent. For example, with the toggle on
                // and IntermediateBoomLengths at 42.5, boomLength becomes 42.5 whatever BoomLength
                // holds.
                panelParameter.boomLength = UseIntermediateBoomLengths ? IntermediateBoomLengths : BoomLength;
            }
            
            if (panelParameter.towerUIGroupVisible)
            {
                panelParameter.currentTowerHeightIndex = TowerHeight;
            }

            if (panelParameter.vpcIsVisible)
            {
                panelParameter.vpcRadius = VPCRadius;
                panelParameter.lockVPC = LockVPCRadius;
            }

            if (panelParameter.jibUIGroupVisible)
            {
                panelParameter.currentJibLengthIndex = JibLength;
            }
          
            if (panelParameter.canEditLoadContols)
            {
                panelParameter.loadAngle = LoadAngle;
                panelParameter.loadRotation = LoadRotation;
                panelParameter.rotatesWithBoom = LoadRotatesWithBoom;
                panelParameter.tiltup = TiltUpLift;
            }
            

            if (panelParameter.clearancesVisible)
            {
                panelParameter.checkCraneToCraneClearances = CheckCraneToCrane;
                // Reads the backing field. The property adds no logic, so this equals
                // CheckCraneToObstruction.
                panelParameter.checkCraneToObstructionClearances = checkCraneToObstruction;
            }
            // The caller gets the cached object itself, so later changes through either reference
            // are shared.
            return panelParameter;

        }

        public override void SendServerUpdates()
        {
            base.SendServerUpdates();
        }

    
        /// <summary>
        /// Routes each editor's end-edit event to its own handler. Dropdowns, input fields and
        /// toggles use different extension methods for the same hookup.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();

            m_TowerHeight.transform.OnEndEditListenerToEnumField(() => SetTowerHeight());
            m_JibLength.transform.OnEndEditListenerToEnumField(() => SetJibLength());
            m_vpcRadius.transform.OnEndEditListenerToIF(()=> SetVPCRadius());

            m_lockVPCRadius.transform.OnEndEditListenerToToggle(() => SetLockVPCRadius());
            // This handler and OnShowLoadChartRadiusChanged are the only two that do not call
            // SendUpdatesAtEndOfFrame.
            m_UseIntermediateBoomLengths.transform.OnEndEditListenerToToggle(() => SetUseIntermediateBoomLengths());
            m_IntermediateBoomLengths.transform.OnEndEditListenerToIF(() => SetIntermediateBoomLengths());
            m_BoomLengthDropdown.transform.OnEndEditListenerToEnumField(()=> SetBoomLengthDropDown());
            m_BoomLength.transform.OnEndEditListenerToIF (() => SetBoomLength());
            m_OverrideBoomAngle.transform.OnEndEditListenerToToggle(() => SetOverrideBoomAngle());
            m_BoomAngle.transform.OnEndEditListenerToIF(() => SetBoomAngle());
            m_BoomAngleDropDown.transform.OnEndEditListenerToEnumField(()=> SetBoomAngleDropDown());
            m_ShowCraneSetup.transform.OnEndEditListenerToToggle(() => SetShowCraneSetup());


            m_LoadAngle.transform.OnEndEditListenerToIF(() => SetLoadAngle());
            m_LoadRotation.transform.OnEndEditListenerToIF(() => SetLoadRotation());
            m_LoadRotatesWithBoom.transform.OnEndEditListenerToToggle(() => SetLoadRotatesWithBoom());
            m_TiltUpLift.transform.OnEndEditListenerToToggle(() => SetTiltUpLift());

            m_CheckCraneToObstruction.transform.OnEndEditListenerToToggle(()=> SetCheckCraneToObstruction());
            m_CheckCraneToCrane.transform.OnEndEditListenerToToggle(()=> SetCheckCraneToCrane());

            m_ShowLoadChartRadius.transform.OnEndEditListenerToToggle(() => OnShowLoadChartRadiusChanged());

        }

        /// <summary>
        /// This handler and the similar ones below take no arguments. The edited value is read
        /// later from the bound property when GetUpdatedParameter runs.
        /// </summary>
        private void SetLockVPCRadius()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetVPCRadius()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetBoomAngleDropDown()
        {
           SendUpdatesAtEndOfFrame();
        }

        private void SetOverrideBoomAngle()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetIntermediateBoomLengths()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetOverrideBoomLength()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetBoomLength()
        {
            SendUpdatesAtEndOfFrame();
        }

        /// <summary>
        /// Only swaps which length editor is visible. The new flag reaches panelParameter the next
        /// time GetUpdatedParameter runs.
        /// </summary>
        private void SetUseIntermediateBoomLengths()
        {
            // Skips the swap when the last UpdateMenu hid the toggle.
            if ( !panelParameter.intermediateBoomLengthVisible)
            {
                return;
            }
            m_IntermediateBoomLengths.gameObject.SetActive( UseIntermediateBoomLengths);
            m_BoomLengthDropdown.gameObject.SetActive( !UseIntermediateBoomLengths);
        }

        private void SetTowerHeight()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetJibLength()
        {
            SendUpdatesAtEndOfFrame();
        }
        private void SetBoomLengthDropDown()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetBoomAngle()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetShowCraneSetup()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetLoadAngle()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetLoadRotation()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetLoadRotatesWithBoom()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetTiltUpLift()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetCheckCraneToObstruction()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetCheckCraneToCrane()
        {
            SendUpdatesAtEndOfFrame();
        }

        /// <summary>
        /// Recomputes the chart radius only when the toggle turns on. It then reports the new flag,
        /// true or false, through a generic web call keyed by the display settings API name and the
        /// field name ShowLoadChartRadius.
        /// </summary>
        private void OnShowLoadChartRadiusChanged()
        {
            if( ShowLoadChartRadius)
            {
                ChartRadius.UpdateChartRadius();
            }
              
            WebCallsUtil.GenericCall(CraneDisplaySettingsParameter.MyAPIName, "ShowLoadChartRadius", ShowLoadChartRadius);
        }

        /// <summary>
        /// Uses no panel state. It only passes its string literal to Application.OpenURL.
        /// </summary>
        public void LaunchPrintFriendlyPage()
        {
            Application.OpenURL("");
        }
    }
}
