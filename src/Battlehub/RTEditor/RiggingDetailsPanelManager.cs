/*
 * Drives the rigging details panel by binding a set of UI editors to this class's properties,
 * keeping those properties in step with the load, the pick-point manager and the RiggingController
 * singletons, and pushing user edits back into the scene. Init sets everything up in a fixed
 * order: it caches the controller, snapshots the scene lists, sets which creation buttons work,
 * binds the editors, attaches end-edit listeners, fills the values and builds one mini panel per
 * rigging layer. Load offsets and the offset preset are kept in PlayerPrefs under keys ending in
 * the active hook ID, so each hook keeps its own values. Update compares object counts every frame
 * and re-evaluates which sections are visible when they change.
 */
namespace Battlehub.RTEditor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    using Rigging;
    using static BHPropertyUtil;

    /// <summary>
    /// Panel manager for the rigging details view. Init, ClearPanel, UpdatePanel,
    /// UpdateActiveEditors and UpdateEditorValues call the base version first and then add
    /// rigging-specific work; CreateProperties and SetupInputFieldListeners do not call the base
    /// version.
    /// </summary>
    public class RiggingDetailsPanelManager : PanelManager
    {
        bool m_bWaitingForNewOffset = true;

        /// <summary>
        /// Private copies of the controller's scene lists. Update only compares their counts with
        /// the controller's current lists, and UpdateSections replaces each one with a fresh copy.
        /// </summary>
        List<GameObject> m_allLoads;
        List<GameObject> m_allSpreaders;
        List<GameObject> m_allSlings;
        List<GameObject> m_allHooks;
        List<GameObject> m_allSnatchBlocks;
        /// <summary>
        /// Panels that ClearData destroys and forgets. Init creates this list empty.
        /// </summary>
        List<GameObject> m_dynamicAddedUIPanels;


        [Header("Rigging Details")]
        [Space(20)]
        public SlingWizard slingWizard;
        public Button createSpreaderButton;
        public Button createSnatchblockButton;
        /// <summary>
        /// Init disables this wizard's Button when a HookLogic already exists, and CreateHook
        /// disables it before creating a hook.
        /// </summary>
        public HookWizard hookWizard;


        /// <summary>
        /// Shown only when at least one load exists and the controller has an active hook (see
        /// UpdateSections).
        /// </summary>
        [SerializeField]
        GameObject riggingOffsetSection;
        [SerializeField]
        GameObject riggingWeightsSection;

        [Header("Rigging Settings")]
        [SerializeField] BoolEditor SlingResizeEditor;


        [Header("Editors Section")]
        [Space(20)]
        [SerializeField] EnumEditor m_riggingOffsetEditor;
        [SerializeField] FloatEditor m_riggingOffsetXEditor;
        /// <summary>
        /// Fallback returned by the XOffset getter when no value is stored for the current hook
        /// yet. The Y and Z fields below play the same role for their properties.
        /// </summary>
        float m_xOffset = 0f;
        [SerializeField] FloatEditor m_riggingOffsetYEditor;
        float m_yOffset = 0f;
        [SerializeField] FloatEditor m_riggingOffsetZEditor;
        float m_zOffset = 0f;
        [SerializeField] FloatEditor m_riggingOffsetRotationEditor;
        /// <summary>
        /// Backing value for the Rotation editor. It lives only on this instance and is not written
        /// to PlayerPrefs, unlike the X, Y and Z offsets.
        /// </summary>
        float m_rotation;
        [SerializeField] BoolEditor m_MoveRiggingWithLoad;
        bool moveRiggingWithLoad;
        [SerializeField] FloatEditor m_distanceBetweenPickPoints;
        float distanceBetweenPickPoints;
        [SerializeField] FloatEditor m_distanceFromLeadCenterToPickPoints;
        float distanceFromLeadCenterToPickPoints;
        [SerializeField] FloatEditor m_xDistanceBetweenPickPoints;
        float xDistanceBetweenPickPoints;
        [SerializeField] FloatEditor m_zDistanceBetweenPickPoints;
        float zDistanceBetweenPickPoints;
        [SerializeField] FloatEditor m_distanceBetweenInnerPickPoints;
        float distanceBetweenInnerPickPoints;
        [SerializeField] FloatEditor m_distanceBetweenOuterPickPoints;
        float distanceBetweenOuterPickPoints;
        [SerializeField] FloatEditor m_riggingWeightCustomFloatEditor1;
        float riggingCustomWeightFloat1;
        [SerializeField] StringEditor m_riggingWeightCustomStringEditor1;
        [SerializeField] FloatEditor m_riggingWeightCustomFloatEditor2;
        float riggingCustomWeightFloat2;
        [SerializeField] StringEditor m_riggingWeightCustomStringEditor2;
        [SerializeField] FloatEditor m_riggingWeightCustomFloatEditor3;
        float riggingCustomWeightFloat3;
        [SerializeField] StringEditor m_riggingWeightCustomStringEditor3;
        [SerializeField] FloatEditor m_riggingWeightCustomFloatEditor4;
        float riggingCustomWeightFloat4;
        [SerializeField] StringEditor m_riggingWeightCustomStringEditor4;
        [SerializeField] FloatEditor m_riggingWeightCustomFloatEditor5;
        float riggingCustomWeightFloat5;
        [SerializeField] StringEditor m_riggingWeightCustomStringEditor5;

        /// <summary>
        /// Last preset written through the LoadOffset setter. The getter also uses it as the
        /// default when nothing is stored for the hook yet.
        /// </summary>
        LoadOffset m_loadOffset;

        /// <summary>
        /// Filled by FreezeSnaps and consumed by RestoreSnaps: one world position per snap target,
        /// in array order, plus a single shared parent.
        /// </summary>
        Vector3[] rstTransformSnapshot;
        Transform rstParentSnapshot;

        /// <summary>
        /// Global setting with no hook suffix, defaulting to true when it has never been saved.
        /// </summary>
        public bool SlingResize
        {
            get{ return PlayerPrefsUtil.GetBool("SlingResize", true); }
            set { PlayerPrefsUtil.SetBool("SlingResize", value); }
        }
        /// <summary>
        /// Clamps the controller's active hook ID into 0..99 for use as a PlayerPrefs key suffix.
        /// Any value outside that range maps to 0, so for example -1 and 150 both give keys such as
        /// "m_xOffset0".
        /// </summary>
        int GetActiveHookID()
        {
            if (IXTELIXSingleton<RiggingController>.Instance.ActiveHookID >= 0 &&
                IXTELIXSingleton<RiggingController>.Instance.ActiveHookID <= 99)
            {
                return IXTELIXSingleton<RiggingController>.Instance.ActiveHookID;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Preset position for the rigging on the load. Setting it saves the choice for the current
        /// hook, caches it and immediately runs SetLoadOffset, which rewrites the X, Y and Z
        /// offsets and moves the load.
        /// </summary>
        public LoadOffset LoadOffset
        {
            get { return (LoadOffset) PlayerPrefsUtil.GetInt("m_loadOffset" + IXTELIXSingleton<RiggingController>.Instance.ActiveHookID, (int) m_loadOffset); }
            set
            {
                PlayerPrefsUtil.SetInt("m_loadOffset" + GetActiveHookID(), (int) value);
                m_loadOffset = value;
                SetLoadOffset();
            }
        }
        /// <summary>
        /// Per-hook X offset in the display units produced by ConvertMetrics(true). Reads fall back
        /// to m_xOffset, and writes go to a key such as "m_xOffset3" for hook 3 after passing
        /// through Trim. YOffset and ZOffset follow the same pattern.
        /// </summary>
        public float XOffset 
        { 
            get{ return PlayerPrefsUtil.GetFloat("m_xOffset" + GetActiveHookID() , m_xOffset); }
            set{ PlayerPrefsUtil.SetFloat("m_xOffset" + GetActiveHookID() , value.Trim()); }
        }
        public float ZOffset 
        { 
            get{ return PlayerPrefsUtil.GetFloat("m_zOffset" + GetActiveHookID() , m_zOffset); }
            set{ PlayerPrefsUtil.SetFloat("m_zOffset" + GetActiveHookID() , value.Trim()); }
        }
        public float YOffset 
        { 
            get{ return PlayerPrefsUtil.GetFloat("m_yOffset" + GetActiveHookID() , m_yOffset); }
            set{ PlayerPrefsUtil.SetFloat("m_yOffset" + GetActiveHookID() , value.Trim()); }
        }
        public float Rotation 
        { 
            get{ return m_rotation; }
            set{ m_rotation = value; }
        }
        /// <summary>
        /// Setting this records the flag under one global key, not per hook. UpdateEditorValues
        /// sets it from the load every time it runs.
        /// </summary>
        public bool MoveRiggingWithLoad 
        { 
            get{ return moveRiggingWithLoad; }
            set
            {
                moveRiggingWithLoad = value;
                PlayerPrefsUtil.SetBool("MoveRiggingWithLoad", moveRiggingWithLoad);
            }
        }
        /// <summary>
        /// The setter rounds to at most two decimals by formatting with "0.##" and parsing the text
        /// back, then drops the sign. For example, -3.14159 becomes the text "-3.14", then -3.14,
        /// and is stored as 3.14. The other pick-point distance properties below use the same
        /// rounding.
        /// </summary>
        public float DistanceBetweenPickPoints 
        { 
            get{ return distanceBetweenPickPoints; }
            set { distanceBetweenPickPoints = Mathf.Abs(float.Parse(value.ToString("0.##"))); }
        }
        public float DistanceFromLeadCenterToPickPoints 
        { 
            get{ return distanceFromLeadCenterToPickPoints; }
            set { distanceFromLeadCenterToPickPoints = Mathf.Abs(float.Parse(value.ToString("0.##"))); }
        }
        public float XDistanceBetweenPickPoints 
        {
            get{ return xDistanceBetweenPickPoints; }
            set { xDistanceBetweenPickPoints = Mathf.Abs(float.Parse(value.ToString("0.##"))); }
        }
        public float ZDistanceBetweenPickPoints 
        { 
            get{ return zDistanceBetweenPickPoints; }
            set { zDistanceBetweenPickPoints = Mathf.Abs(float.Parse(value.ToString("0.##"))); }
        }
        public float DistanceBetweenInnerPickPoints 
        { 
            get { return distanceBetweenInnerPickPoints; }
            set { distanceBetweenInnerPickPoints = Mathf.Abs(float.Parse(value.ToString("0.##"))); }
        }
        public float DistanceBetweenOuterPickPoints 
        { 
            get { return distanceBetweenOuterPickPoints; }
            set { distanceBetweenOuterPickPoints = Mathf.Abs(float.Parse(value.ToString("0.##"))); }
        }

        /// <summary>
        /// Custom weight in display units. UpdateEditorValues fills it with ConvertWeight(true),
        /// and OnCustomWeight1Changed sends it back through ConvertIfLbs. The matching label string
        /// is kept on the RiggingController rather than here.
        /// </summary>
        public float RiggingCustomWeightFloat1 
        {
            get { return riggingCustomWeightFloat1; }
            set { riggingCustomWeightFloat1 = value; }
        }
        /// <summary>
        /// The label reads and writes go straight to the controller, so every panel instance sees
        /// the same text.
        /// </summary>
        public string RiggingCustomWeightString1 
        { 
            get { return IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightString1; }
            set { IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightString1 = value; }
        }
        public float RiggingCustomWeightFloat2 
        {
            get { return riggingCustomWeightFloat2; }
            set { riggingCustomWeightFloat2 = value; }
        }
        public string RiggingCustomWeightString2 
        { 
            get { return IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightString2; }
            set { IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightString2 = value; }
        }
        public float RiggingCustomWeightFloat3 
        {
            get { return riggingCustomWeightFloat3; }
            set { riggingCustomWeightFloat3 = value; }
        }
        public string RiggingCustomWeightString3 
        { 
            get { return IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightString3; }
            set { IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightString3 = value; }
        }
        public float RiggingCustomWeightFloat4
        {
            get { return riggingCustomWeightFloat4; }
            set { riggingCustomWeightFloat4 = value; }
        }
        public string RiggingCustomWeightString4 
        { 
            get { return IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightString4; }
            set { IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightString4 = value; }
        }
        public float RiggingCustomWeightFloat5 
        {
            get { return riggingCustomWeightFloat5; }
            set { riggingCustomWeightFloat5 = value; }
        }
        public string RiggingCustomWeightString5 
        { 
            get { return IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightString5; }
            set { IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightString5 = value; }
        }
        

        /// <summary>
        /// Prefabs instantiated by CreateMiniPanels, one per rigging layer type. Each must carry
        /// the matching Rigging*PanelManager component, because the code calls GetComponent on it
        /// without a null check.
        /// </summary>
        public GameObject editHookMiniPanelPrefab;
        public GameObject editSpreaderMiniPanelPrefab;
        public GameObject editSnatchBlockMiniPanelPrefab;
        public GameObject editSlingMiniPanelPrefab;
        /// <summary>
        /// Mini panels created by CreateMiniPanels, walked by UpdateActiveMiniPanels to refresh the
        /// panels that are not being edited.
        /// </summary>
        public List<GameObject> editMiniPanels = new List<GameObject>();

        // holds warning for when a valid rigging is not selected
        [SerializeField] TextMeshProUGUI m_pickPointsWarning;


        #region Init/Data/Update

        /// <summary>
        /// Cached in Init and read by Update and UpdateSections, so both must run after Init.
        /// </summary>
        RiggingController m_RC;

        /// <summary>
        /// The order matters. Lists are seeded before anything else can reach Update's checks,
        /// editors are bound before listeners are attached, and values are filled after ClearPanel
        /// so the pick-point editors already have their visibility set.
        /// </summary>
        public override void Init()
        {
            base.Init();

            m_RC = IXTELIXSingleton<RiggingController>.Instance;

            // Clears any existing selection so the panel opens with nothing selected.
            IXTELIXSingleton<A1ABHEventController>.Instance.UnSelectAll();

            // just as an initiation to make the null checks in Update valid
            m_allLoads = m_RC.LoadsInScene;
            if (m_allLoads != null)
            {
                CreateLoadList();
            }
            m_allSpreaders = m_RC.LoadsInScene;
            m_allSnatchBlocks = m_RC.SnatchBlocksInScene;
            m_allSlings = m_RC.LoadsInScene;
            m_allHooks = m_RC.LoadsInScene;

            m_dynamicAddedUIPanels = new List<GameObject>();

            // With a hook in the scene, creating another hook is blocked and the sling, spreader
            // and snatch block buttons are enabled. Without one, those three are disabled until a
            // hook exists. The hook wizard button is left as it is in that case.
            if (FindObjectOfType<HookLogic>() != null)
            {
                hookWizard.gameObject.GetComponent<Button>().interactable = false;
                slingWizard.gameObject.GetComponent<Button>().interactable = true;
                createSpreaderButton.gameObject.GetComponent<Button>().interactable = true;
                createSnatchblockButton.gameObject.GetComponent<Button>().interactable = true;
            }
            else
            {
                slingWizard.gameObject.GetComponent<Button>().interactable = false;
                createSpreaderButton.gameObject.GetComponent<Button>().interactable = false;
                createSnatchblockButton.gameObject.GetComponent<Button>().interactable = false;
            }

            CreateProperties();

            // Replaces the seeded lists with independent copies and sets the visibility of the
            // offset and weight sections.
            UpdateSections();

            SetupInputFieldListeners();
            
            ClearPanel();
            // Runs after ClearPanel, so the values land in editors that SetVisiblePickPointEditors
            // has already shown or hidden.
            UpdateEditorValues();


            // Turning on the measurement displays is handed to FunctionDelayer with a zero delay
            // instead of being called here. OnDestroy turns them off again.
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() => IXTELIXSingleton<LoadPickPointManager>.Instance.ShowMeasurementDisplays(true), 0f);


            // Built last, after the active hook's rigging layers are known to the controller.
            CreateMiniPanels();
        }

        /// <summary>
        /// Resets the base panel, then recomputes which pick-point editors apply to the current
        /// rigging.
        /// </summary>
        public override void ClearPanel()
        {
            base.ClearPanel();

            SetAllEditorsActive(false);

            SetVisiblePickPointEditors();
        }
        /// <summary>
        /// Any change of the displayed object also re-evaluates the pick-point editors, because the
        /// rigging type may have changed.
        /// </summary>
        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {
            base.UpdatePanel(_objectDataDisplay);

            SetVisiblePickPointEditors();
        }
        public override void UpdateActiveEditors()
        {
            base.UpdateActiveEditors();
        }

        void SetAllEditorsActive(bool bActive)
        {
        }

        /// <summary>
        /// Pulls current scene values into the backing fields. Going through the property setters
        /// means offsets are saved per hook and distances are rounded and made positive. The custom
        /// weights are assigned to their fields directly, so they skip that rounding.
        /// </summary>
        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            base.UpdateEditorValues(bTransformOnly);

            // Uses the first LoadLogic that FindObjectOfType returns. With no load in the scene
            // the offset, rotation and move-with-load values keep their previous contents.
            LoadLogic ll = FindObjectOfType<LoadLogic>();
            if (ll != null)
            {
                XOffset = ll.XOffset.ConvertMetrics(true);
                YOffset = ll.YOffset.ConvertMetrics(true);
                ZOffset = ll.ZOffset.ConvertMetrics(true);
                Rotation = ll.LoadRotation;
                MoveRiggingWithLoad = ll.MoveRiggingWithLoad;
            }

            // The single "distance between pick points" value comes from a different measurement
            // for each pick-point type. For any type not listed, the previous value is kept.
            switch (IXTELIXSingleton<LoadPickPointManager>.Instance.pickpointType)
            {
                case LoadPickPointManager.PickPointType.NORMAL:
                    DistanceBetweenPickPoints = IXTELIXSingleton<LoadPickPointManager>.Instance.distBtwMeasurement.ConvertMetrics(true);
                    break;
                case LoadPickPointManager.PickPointType.SNATCHBLOCKS_X:
                    DistanceBetweenPickPoints = IXTELIXSingleton<LoadPickPointManager>.Instance.distXBtwMeasurement.ConvertMetrics(true);
                    break;
                case LoadPickPointManager.PickPointType.SNATCHBLOCKS_Z:
                    DistanceBetweenPickPoints = IXTELIXSingleton<LoadPickPointManager>.Instance.distZBtwMeasurement.ConvertMetrics(true);
                    break;
            }
            // The stored measurement is halved before conversion. For example, a measurement of
            // 3.0 becomes 1.5, which is then converted and rounded by the property setter.
            DistanceFromLeadCenterToPickPoints = (IXTELIXSingleton<LoadPickPointManager>.Instance.distFromLeadCeneterMeasurement * 0.5f).ConvertMetrics(true);
            XDistanceBetweenPickPoints = IXTELIXSingleton<LoadPickPointManager>.Instance.distXBtwMeasurement.ConvertMetrics(true);
            ZDistanceBetweenPickPoints = IXTELIXSingleton<LoadPickPointManager>.Instance.distZBtwMeasurement.ConvertMetrics(true);
            DistanceBetweenInnerPickPoints = IXTELIXSingleton<LoadPickPointManager>.Instance.distInnerMeasurement.ConvertMetrics(true);
            DistanceBetweenOuterPickPoints = IXTELIXSingleton<LoadPickPointManager>.Instance.distOuterMeasurement.ConvertMetrics(true);

            
            riggingCustomWeightFloat1 = IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightFloat1.ConvertWeight(true);
            riggingCustomWeightFloat2 = IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightFloat2.ConvertWeight(true);
            riggingCustomWeightFloat3 = IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightFloat3.ConvertWeight(true);
            riggingCustomWeightFloat4 = IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightFloat4.ConvertWeight(true);
            riggingCustomWeightFloat5 = IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightFloat5.ConvertWeight(true);
        }
        /// <summary>
        /// Binds each editor to a property getter together with a localization key and a fallback
        /// label. All ten custom weight editors share the same key and the "Rigging" label.
        /// </summary>
        public override void CreateProperties()
        {
            CreateProperty(SlingResizeEditor, this, () => SlingResize, "ID_RTEditor_RiggingPanelManager_SlingResize",
                "Sling Resize to Nearest Whole Number");
            CreateProperty(m_riggingOffsetEditor, this, () => LoadOffset, "ID_RTEditor_RiggingPanelManager_SetToOffset",
                "Set to...");
            CreateProperty(m_riggingOffsetXEditor, this, () => XOffset, "ID_RTEditor_RiggingPanelManager_XOffset",
                "X");
            CreateProperty(m_riggingOffsetYEditor, this, () => YOffset, "ID_RTEditor_RiggingPanelManager_YOffset",
                "Y");
            CreateProperty(m_riggingOffsetZEditor, this, () => ZOffset, "ID_RTEditor_RiggingPanelManager_ZOffset",
                "Z");
            CreateProperty(m_riggingOffsetRotationEditor, this, () => Rotation, "ID_RTEditor_RiggingPanelManager_Rotation",
                "Rotation");
            CreateProperty(m_MoveRiggingWithLoad, this, () => MoveRiggingWithLoad, "ID_RTEditor_RiggingPanelManager_MoveRiggingWithLoad",
                "Keep Slings On Load");
            CreateProperty(m_distanceBetweenPickPoints, this, () => DistanceBetweenPickPoints,
                "ID_RTEditor_RiggingPanelManager_DistanceBetweenPickPoints",
                "Distance between Pick Points:");
            CreateProperty(m_distanceFromLeadCenterToPickPoints, this, () => DistanceFromLeadCenterToPickPoints,
                "ID_RTEditor_RiggingPanelManager_DistanceFromLeadCenterToPickPoints",
                "Distance from load center to pick points: ");
            CreateProperty(m_xDistanceBetweenPickPoints, this, () => XDistanceBetweenPickPoints,
                "ID_RTEditor_RiggingPanelManager_XDistanceBetweenPickPoints",
                "X-Distance between Pick Points:");
            CreateProperty(m_zDistanceBetweenPickPoints, this, () => ZDistanceBetweenPickPoints,
                "ID_RTEditor_RiggingPanelManager_ZDistanceBetweenPickPoints",
                "Z-Distance between Pick Points:");
            CreateProperty(m_distanceBetweenInnerPickPoints, this, () => DistanceBetweenInnerPickPoints,
                "ID_RTEditor_RiggingPanelManager_DistanceBetweenInnerPickPoints",
                "Distance between Inner Pick Points:");
            CreateProperty(m_distanceBetweenOuterPickPoints, this, () => DistanceBetweenOuterPickPoints,
                "ID_RTEditor_RiggingPanelManager_DistanceBetweenOuterPickPoints",
                "Distance between Outer Pick Points:");

            // Custom weights
            RiggingController rc = IXTELIXSingleton<RiggingController>.Instance;
            // The string editors read and write the label text that is held on the
            // RiggingController.
            CreateProperty(m_riggingWeightCustomStringEditor1, this, () => RiggingCustomWeightString1, "ID_RTEditor_RiggingPanelManager_Rigging",
                "Rigging");
            CreateProperty(m_riggingWeightCustomStringEditor2, this, () => RiggingCustomWeightString2, "ID_RTEditor_RiggingPanelManager_Rigging",
                "Rigging");
            CreateProperty(m_riggingWeightCustomStringEditor3, this, () => RiggingCustomWeightString3, "ID_RTEditor_RiggingPanelManager_Rigging",
                "Rigging");
            CreateProperty(m_riggingWeightCustomStringEditor4, this, () => RiggingCustomWeightString4, "ID_RTEditor_RiggingPanelManager_Rigging",
                "Rigging");
            CreateProperty(m_riggingWeightCustomStringEditor5, this, () => RiggingCustomWeightString5, "ID_RTEditor_RiggingPanelManager_Rigging",
                "Rigging");

            CreateProperty(m_riggingWeightCustomFloatEditor1, this, () => RiggingCustomWeightFloat1,
                "ID_RTEditor_RiggingPanelManager_Rigging",
                "Rigging");
            CreateProperty(m_riggingWeightCustomFloatEditor2, this, () => RiggingCustomWeightFloat2,
                "ID_RTEditor_RiggingPanelManager_Rigging",
                "Rigging");
            CreateProperty(m_riggingWeightCustomFloatEditor3, this, () => RiggingCustomWeightFloat3,
                "ID_RTEditor_RiggingPanelManager_Rigging",
                "Rigging");
            CreateProperty(m_riggingWeightCustomFloatEditor4, this, () => RiggingCustomWeightFloat4,
                "ID_RTEditor_RiggingPanelManager_Rigging",
                "Rigging");
            CreateProperty(m_riggingWeightCustomFloatEditor5, this, () => RiggingCustomWeightFloat5,
                "ID_RTEditor_RiggingPanelManager_Rigging",
                "Rigging");
        }

        /// <summary>
        /// Empties every cached list and destroys the dynamically added panels. It needs the lists
        /// to be non-null, which Init ensures. Once UpdateSections has run, these are private
        /// copies, so clearing them does not touch the controller's lists.
        /// </summary>
        void ClearData()
        {
            m_allHooks.Clear();
            m_allSlings.Clear();
            m_allSpreaders.Clear();
            m_allLoads.Clear();
            m_allSnatchBlocks.Clear();

            foreach(GameObject go in m_dynamicAddedUIPanels)
            {
                // Destroyed immediately rather than at the end of the frame, so the panels are
                // gone before the list is cleared on the next line.
                DestroyImmediate(go);
            }
            m_dynamicAddedUIPanels.Clear();
        }

        /// <summary>
        /// Polls every frame. Only counts are compared, so replacing one object with another of the
        /// same kind goes unnoticed.
        /// </summary>
        void Update()
        {
            // A difference in any category triggers a rebuild. For example, cached slings 2
            // against 3 in the controller calls UpdateSections, which copies all five lists again,
            // so the counts match on the next frame.
            if (m_allHooks != null && m_allHooks.Count != m_RC.HooksInScene.Count ||
                m_allSlings != null && m_allSlings.Count != m_RC.SlingsInScene.Count ||
                m_allSpreaders != null && m_allSpreaders.Count != m_RC.SpreadersInScene.Count ||
                m_allSpreaders != null && m_allSnatchBlocks.Count != m_RC.SnatchBlocksInScene.Count ||
                m_allLoads != null && m_allLoads.Count != m_RC.LoadsInScene.Count)
            {
                UpdateSections();
            }
        }
        /// <summary>
        /// Pairs with the delayed ShowMeasurementDisplays(true) in Init. The hide is skipped while
        /// the app is quitting or scenes are changing, when the singleton may no longer be usable.
        /// </summary>
        public void OnDestroy()
        {
            if (Utilities.appIsQuitting || Utilities.changingScenes) return;

            IXTELIXSingleton<LoadPickPointManager>.Instance.ShowMeasurementDisplays(false);
        }

        void CreateLoadList()
        {

        }

        /// <summary>
        /// Takes fresh copies of all five controller lists so that Update can compare against them
        /// later.
        /// </summary>
        void UpdateSections()
        {
            m_allHooks = new List<GameObject>();
            m_allHooks.AddRange(m_RC.HooksInScene);

            m_allSlings = new List<GameObject>();
            m_allSlings.AddRange(m_RC.SlingsInScene);

            m_allSpreaders = new List<GameObject>();
            m_allSpreaders.AddRange(m_RC.SpreadersInScene);

            m_allSnatchBlocks = new List<GameObject>();
            m_allSnatchBlocks.AddRange(m_RC.SnatchBlocksInScene);

            m_allLoads = new List<GameObject>();
            m_allLoads.AddRange(m_RC.LoadsInScene);


            // The offset and weight sections appear only when at least one load exists and the
            // controller has an active hook. Both sections are always shown or hidden together.
            bool bActive = m_allLoads != null && m_allLoads.Count > 0;
            bool bActive2 = IXTELIXSingleton<RiggingController>.Instance.ActiveHook != null;
            riggingOffsetSection.SetActive(bActive && bActive2);
            riggingWeightsSection.SetActive(bActive && bActive2);
        }


        #endregion

        #region Setup Functions

        /// <summary>
        /// Attaches end-of-edit handlers to the input fields inside each editor. Each handler reads
        /// the value the bound property now holds and applies it to the scene or to a singleton.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            // X, Y and Z all go to OffsetRigging, so finishing an edit on any one of them
            // re-applies all three stored offsets together.
            BHPropertyUtil.OnEndEditListenerToIF(m_riggingOffsetXEditor.transform, OffsetRigging);
            BHPropertyUtil.OnEndEditListenerToIF(m_riggingOffsetYEditor.transform, OffsetRigging);
            BHPropertyUtil.OnEndEditListenerToIF(m_riggingOffsetZEditor.transform, OffsetRigging);
            BHPropertyUtil.OnEndEditListenerToIF(m_riggingOffsetRotationEditor.transform, RotateRigging);

            BHPropertyUtil.OnEndEditListenerToIF(m_distanceBetweenPickPoints.transform, OnEnterDistanceBetweenPickPoints);
            BHPropertyUtil.OnEndEditListenerToIF(m_distanceFromLeadCenterToPickPoints.transform, OnEnterDistanceFromLeadCenterToPickPoints);
            BHPropertyUtil.OnEndEditListenerToIF(m_xDistanceBetweenPickPoints.transform, OnEnterxDistanceBetweenPickPoints);
            BHPropertyUtil.OnEndEditListenerToIF(m_zDistanceBetweenPickPoints.transform, OnEnterzDistanceBetweenPickPoints);
            BHPropertyUtil.OnEndEditListenerToIF(m_distanceBetweenInnerPickPoints.transform, OnEnterDistanceBetweenInnerPickPoints);
            BHPropertyUtil.OnEndEditListenerToIF(m_distanceBetweenOuterPickPoints.transform, OnEnterDistanceBetweenOuterPickPoints);


            BHPropertyUtil.OnEndEditListenerToIF(m_riggingWeightCustomFloatEditor1.transform, OnCustomWeight1Changed);
            BHPropertyUtil.OnEndEditListenerToIF(m_riggingWeightCustomFloatEditor2.transform, OnCustomWeight2Changed);
            BHPropertyUtil.OnEndEditListenerToIF(m_riggingWeightCustomFloatEditor3.transform, OnCustomWeight3Changed);
            BHPropertyUtil.OnEndEditListenerToIF(m_riggingWeightCustomFloatEditor4.transform, OnCustomWeight4Changed);
            BHPropertyUtil.OnEndEditListenerToIF(m_riggingWeightCustomFloatEditor5.transform, OnCustomWeight5Changed);


            // The toggle for MoveRiggingWithLoad gets its handler through the toggle variant of
            // the helper.
            BHPropertyUtil.OnEndEditListenerToToggle(m_MoveRiggingWithLoad.transform, OnMoveRiggingWithLoadChanged);
        }

        void OnMoveRiggingWithLoadChanged()
        {
        }

        #endregion

        #region Rigging Functions
        
        /// <summary>
        /// Converts the chosen preset into X, Y and Z offsets from the load's size, then applies
        /// them. Note the axis pairing: XOffset uses half of the z extent and ZOffset uses half of
        /// the x extent.
        /// </summary>
        void SetLoadOffset()
        {
            LoadLogic ll = FindObjectOfType<LoadLogic>();
            if (null == ll)
            {
                return;
            }

            // The preset is computed from the first LoadLogic found, the same load that
            // OffsetRigging moves.
            GameObject go = ll.gameObject;

            Vector3 vLHW = Utilities.GetObjectLHW(go);

            RiggingSnapTarget[] rsts = go.GetComponentsInChildren<RiggingSnapTarget>().ToArray();

            // Example with an extent of (4, 2, 6): TOP_FRONT gives X = 3, Y = 0, Z = 0, and
            // BOT_LEFT gives X = 0, Y = -2, Z = -2. Both are before ConvertMetrics(true).
            switch (LoadOffset)
            {
                case LoadOffset.TOP_CENTER:
                    XOffset = 0;
                    YOffset = 0;
                    ZOffset = 0;
                    break;
                case LoadOffset.TOP_FRONT:
                    XOffset = (vLHW.z / 2.0f).ConvertMetrics(true);
                    YOffset = 0;
                    ZOffset = 0;
                    break;
                case LoadOffset.TOP_BACK:
                    XOffset = (-vLHW.z / 2.0f).ConvertMetrics(true);
                    YOffset = 0;
                    ZOffset = 0;
                    break;
                case LoadOffset.TOP_RIGHT:
                    XOffset = 0;
                    YOffset = 0;
                    ZOffset = (vLHW.x / 2.0f).ConvertMetrics(true);
                    break;
                case LoadOffset.TOP_LEFT:
                    XOffset = 0;
                    YOffset = 0;
                    ZOffset = (-vLHW.x / 2.0f).ConvertMetrics(true);
                    break;
                case LoadOffset.BOT_CENTER:
                    XOffset = 0;
                    YOffset = (-vLHW.y).ConvertMetrics(true);
                    ZOffset = 0;
                    break;
                case LoadOffset.BOT_FRONT:
                    XOffset = (vLHW.z / 2.0f).ConvertMetrics(true);
                    YOffset = (-vLHW.y).ConvertMetrics(true);
                    ZOffset = 0;
                    break;
                case LoadOffset.BOT_BACK:
                    XOffset = (-vLHW.z / 2.0f).ConvertMetrics(true);
                    YOffset = (-vLHW.y).ConvertMetrics(true);
                    ZOffset = 0;
                    break;
                case LoadOffset.BOT_RIGHT:
                    XOffset = 0;
                    YOffset = (-vLHW.y).ConvertMetrics(true);
                    ZOffset = (vLHW.x / 2.0f).ConvertMetrics(true);
                    break;
                case LoadOffset.BOT_LEFT:
                    XOffset = 0;
                    YOffset = (-vLHW.y).ConvertMetrics(true);
                    ZOffset = (-vLHW.x / 2.0f).ConvertMetrics(true);
                    break;
                case LoadOffset._DEFAULT:
                    // do nothing, as this is the value it is already at
                    break;
            }
            // Applies the new offsets. In the _DEFAULT case this re-applies whatever offsets are
            // already stored.
            OffsetRigging();
        }
        /// <summary>
        /// Detaches every snap target, recording its world position and the first target's parent.
        /// Only one parent is kept, so RestoreSnaps puts every target back under that same parent.
        /// </summary>
        void FreezeSnaps(RiggingSnapTarget[] RSTs)
        {
            // create some snapshots to restore transform to for object
            // this might not be necessary for global move, but its how we keep the slings connected
            rstTransformSnapshot = null;
            rstParentSnapshot = null;

            // The array is sized to the input, so RestoreSnaps must receive the same targets in
            // the same order.
            rstTransformSnapshot = new Vector3[RSTs.Length];
            int i = 0;
            foreach (RiggingSnapTarget rst in RSTs)
            {
                if (null == rstParentSnapshot)
                {
                    rstParentSnapshot = rst.transform.parent;
                }
                rstTransformSnapshot[i] = rst.transform.position;
                // The target is moved to the origin before being unparented. Because
                // SetParent(null) keeps the world position by default, each detached target ends
                // up at the world origin.
                rst.transform.position = Vector3.zero;

                rst.transform.SetParent(null);
                i++;
            }
        }
        /// <summary>
        /// Must follow a FreezeSnaps call made with the same array. It reparents each target and
        /// restores its recorded world position by index, then drops both snapshots, so a second
        /// call without a new freeze has no snapshot to read.
        /// </summary>
        void RestoreSnaps(RiggingSnapTarget[] RSTs)
        {
            int i = 0;
            foreach (RiggingSnapTarget rst in RSTs)
            {
                Component c = rst as Component;
                c.transform.SetParent(rstParentSnapshot);
                c.transform.position = rstTransformSnapshot[i];
                i++;
            }
            rstTransformSnapshot = null;
            rstParentSnapshot = null;
        }
        /// <summary>
        /// Shifts each target's world position by the given amounts. No conversion is done here, so
        /// the offsets must already be in scene units.
        /// </summary>
        void OffsetSnaps(RiggingSnapTarget[] RSTs, float xOffset, float yOffset, float zOffset)
        {
            foreach (RiggingSnapTarget rst in RSTs)
            {
                Component c = rst as Component;
                Vector3 pos = c.transform.position;
                pos.x += xOffset;
                pos.y += yOffset;
                pos.z += zOffset;
                c.transform.position = pos;
            }
        }

        /// <summary>
        /// Applies the stored offsets to the load: it saves them on the LoadLogic, places the load
        /// relative to its centre of gravity, moves the centre-of-gravity marker, and moves the
        /// rigging vertically by the change in Y.
        /// </summary>
        void OffsetRigging()
        {
            LoadLogic ll = FindObjectOfType<LoadLogic>();
            if (ll != null)
            {
                Vector3 v3Original = new Vector3(ll.COGX, ll.COGY, ll.COGZ);
                // The saved offsets are in display units and pass through ConvertIfFeet before
                // being used in the scene.
                Vector3 v3Current = new Vector3(XOffset, YOffset, ZOffset).ConvertIfFeet();

                // The delta must be taken before ll.YOffset is overwritten. For example, an old Y
                // of 1.0 and a new Y of 0.4 give -0.6, which is passed to MoveRiggingYWithoutLoad.
                float fDeltaY = v3Current.y - ll.YOffset;

                ll.XOffset = v3Current.x;
                ll.YOffset = v3Current.y;
                ll.ZOffset = v3Current.z;
                // Called after the new offsets are stored and before the load moves.
                // ReturnRiggingToParents follows the move.
                ll.SetupMoveRiggingWithLoad();

                // X is negated and Z is not, and the load's height is left unchanged. For example,
                // a centre of gravity of (1, _, 2) with offsets (0.5, _, -1) puts the load at
                // (-1.5, y, 1).
                ll.transform.position = new Vector3(-(v3Original.x + v3Current.x), ll.transform.position.y, v3Original.z + v3Current.z);
                ll.ReturnRiggingToParents();


                // The centre-of-gravity marker gets the same sign convention as the load: negated
                // X and unchanged Z.
                ll.MyCenterOfGravity.transform.position = ll.MyCenterOfGravity.transform.position.X(-v3Current.x);
                ll.MyCenterOfGravity.transform.position = ll.MyCenterOfGravity.transform.position.Z(v3Current.z);

                IXTELIXSingleton<RiggingController>.Instance.MoveRiggingYWithoutLoad(fDeltaY);
            }

            // Refreshes the pick-point display even when there is no load in the scene.
            IXTELIXSingleton<LoadPickPointManager>.Instance.UpdateDisplay();
        }

        /// <summary>
        /// Sends the offsets to the controller with X negated, matching the sign convention in
        /// OffsetRigging. OffsetRiggingZ below does the same.
        /// </summary>
        void OffsetRiggingY()
        {
            IXTELIXSingleton<RiggingController>.Instance.OffsetRigging(new Vector3(-XOffset, YOffset, ZOffset).ConvertIfFeet(), true);
            IXTELIXSingleton<LoadPickPointManager>.Instance.UpdateDisplay();
        }
        void OffsetRiggingZ()
        {
            IXTELIXSingleton<RiggingController>.Instance.OffsetRigging(new Vector3(-XOffset, YOffset, ZOffset).ConvertIfFeet(), true);
            IXTELIXSingleton<LoadPickPointManager>.Instance.UpdateDisplay();
        }
        /// <summary>
        /// Uses the Rotation value as last set by the editor or copied from the load in
        /// UpdateEditorValues.
        /// </summary>
        void RotateRigging()
        {
            IXTELIXSingleton<RiggingController>.Instance.RotateRigging(Rotation);
            IXTELIXSingleton<LoadPickPointManager>.Instance.UpdateDisplay();
        }

        /// <summary>
        /// Disables the hook wizard button before creating a hook so that another one cannot be
        /// started from this panel, then switches the rigging menu to edit mode.
        /// </summary>
        void CreateHook()
        {
            hookWizard.gameObject.GetComponent<Button>().interactable = false;

            ResetMenus();

            hookWizard.CreateHook();

            IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.RiggingMenu = RiggingMenuDialog.RiggingMenus.EDIT_RIGGING;
        }
        /// <summary>
        /// The spreader is created under a returned name. Selecting it waits until an object with
        /// that name has loaded, because it is found by name.
        /// </summary>
        void CreateSpreaderBar()
        {
            ResetMenus();

            string s = new RiggingLegIO().CreateDefaultSpreader();

            // FunctionDelayer runs SelectCreatedObject once the named object exists, so
            // GameObject.Find has something to return.
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntilObjectLoaded(() => SelectCreatedObject(s), s);
        }
        void CreateSnatchBlock()
        {
            ResetMenus();

            string s = new RiggingLegIO().CreateDefaultSnatchBlock();

            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntilObjectLoaded(() => SelectCreatedObject(s), s);
        }
        void CreateSling()
        {
            slingWizard.CreateSling();
        }

        /// <summary>
        /// GameObject.Find returns an active object with this name, or null if none exists.
        /// Duplicate names therefore select whichever one Unity finds.
        /// </summary>
        public void SelectCreatedObject(string _name)
        {
            IXTELIXSingleton<A1ABHEventController>.Instance.SelectObject(GameObject.Find(_name));
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.RiggingMenu = RiggingMenuDialog.RiggingMenus.EDIT_RIGGING;
        }

        public void ResetMenus()
        {
            slingWizard.ResetMenu();
        }   

        #endregion

        #region CustomWeight Functions

        /// <summary>
        /// Sends the edited display value back to the controller after ConvertIfLbs. The other four
        /// handlers below work the same way for their slots.
        /// </summary>
        void OnCustomWeight1Changed()
        {
            IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightFloat1 = RiggingCustomWeightFloat1.ConvertIfLbs();
        }
        void OnCustomWeight2Changed()
        {
            IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightFloat2 = RiggingCustomWeightFloat2.ConvertIfLbs();
        }
        void OnCustomWeight3Changed()
        {
            IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightFloat3 = RiggingCustomWeightFloat3.ConvertIfLbs();
        }
        void OnCustomWeight4Changed()
        {
            IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightFloat4 = RiggingCustomWeightFloat4.ConvertIfLbs();
        }
        void OnCustomWeight5Changed()
        {
            IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightFloat5 = RiggingCustomWeightFloat5.ConvertIfLbs();
        }

        #endregion

        #region Pick Point Codes

        /// <summary>
        /// Sends the edited distance, converted with ConvertIfFeet, to the pick-point manager. It
        /// then re-reads every measurement so related fields show the result. The five handlers
        /// that follow use the same pattern.
        /// </summary>
        public void OnEnterDistanceBetweenPickPoints()
        {
            IXTELIXSingleton<LoadPickPointManager>.Instance.DistanceBetweenPickPoints(DistanceBetweenPickPoints.ConvertIfFeet());
            UpdateEditorValues();
        }
        public void OnEnterDistanceFromLeadCenterToPickPoints()
        {
            IXTELIXSingleton<LoadPickPointManager>.Instance.DistanceFromLeadCenter(DistanceFromLeadCenterToPickPoints.ConvertIfFeet());
            UpdateEditorValues();
        }
        public void OnEnterxDistanceBetweenPickPoints()
        {
            IXTELIXSingleton<LoadPickPointManager>.Instance.XDistanceBetweenPickPoints(XDistanceBetweenPickPoints.ConvertIfFeet());
            UpdateEditorValues();
        }
        public void OnEnterzDistanceBetweenPickPoints()
        {
            IXTELIXSingleton<LoadPickPointManager>.Instance.ZDistanceBetweenPickPoints(ZDistanceBetweenPickPoints.ConvertIfFeet());
            UpdateEditorValues();
        }
        public void OnEnterDistanceBetweenInnerPickPoints()
        {
            IXTELIXSingleton<LoadPickPointManager>.Instance.DistanceBetweenInnerPickPoints(DistanceBetweenInnerPickPoints.ConvertIfFeet());
            UpdateEditorValues();
        }
        public void OnEnterDistanceBetweenOuterPickPoints()
        {
            IXTELIXSingleton<LoadPickPointManager>.Instance.DistanceBetweenOuterPickPoints(DistanceBetweenOuterPickPoints.ConvertIfFeet());
            UpdateEditorValues();
        }

        // Sets visible or not to hide/show settings that are not relevant to current selected rigging type
        void SetVisiblePickPointEditors()
        {
            // Every pick-point editor is hidden first, so only the ones chosen below end up
            // visible.
            m_distanceBetweenPickPoints.gameObject.SetActive(false);
            m_distanceFromLeadCenterToPickPoints.gameObject.SetActive(false);
            m_xDistanceBetweenPickPoints.gameObject.SetActive(false);
            m_zDistanceBetweenPickPoints.gameObject.SetActive(false);
            m_distanceBetweenInnerPickPoints.gameObject.SetActive(false);
            m_distanceBetweenOuterPickPoints.gameObject.SetActive(false);

            // With no current rigging, or when the pick-point manager reports that pick points
            // cannot be used, all editors stay hidden and only the warning is shown.
            if (IXTELIXSingleton<RiggingComponentFactory>.Instance.CurrentRigging == null ||
                !IXTELIXSingleton<LoadPickPointManager>.Instance.CanPerformPickPoints())
            {
                m_pickPointsWarning.gameObject.SetActive(true);
                return;
            }

            m_pickPointsWarning.gameObject.SetActive(false);
            switch (IXTELIXSingleton<RiggingComponentFactory>.Instance.CurrentRigging.Type)
            {
                // A single sling shows no distance editors. Rig types not listed in this switch
                // also show none.
                case CRPP_Rigging.RigType.OneSling:
                    break;
                case CRPP_Rigging.RigType.TwoSlings:
                    m_distanceBetweenPickPoints.gameObject.SetActive(true);
                    break;
                case CRPP_Rigging.RigType.ThreeSlings:
                    m_distanceFromLeadCenterToPickPoints.gameObject.SetActive(true);
                    break;
                case CRPP_Rigging.RigType.FourSlings:
                    m_xDistanceBetweenPickPoints.gameObject.SetActive(true);
                    m_zDistanceBetweenPickPoints.gameObject.SetActive(true);
                    break;
                case CRPP_Rigging.RigType.OneSpreader:
                    m_distanceBetweenPickPoints.gameObject.SetActive(true);
                    break;
                case CRPP_Rigging.RigType.OneSpreaderTwoSlings:
                    m_xDistanceBetweenPickPoints.gameObject.SetActive(true);
                    m_zDistanceBetweenPickPoints.gameObject.SetActive(true);
                    break;
                case CRPP_Rigging.RigType.TwoSpreaders:
                case CRPP_Rigging.RigType.TwoSpreaders2:
                    m_xDistanceBetweenPickPoints.gameObject.SetActive(true);
                    m_zDistanceBetweenPickPoints.gameObject.SetActive(true);
                    break;
                case CRPP_Rigging.RigType.ThreeSpreaders:
                case CRPP_Rigging.RigType.ThreeSpreadersInline2:
                case CRPP_Rigging.RigType.ThreeSpreaders2:
                    m_xDistanceBetweenPickPoints.gameObject.SetActive(true);
                    m_zDistanceBetweenPickPoints.gameObject.SetActive(true);
                    break;
                case CRPP_Rigging.RigType.ThreeSpreadersInline:
                    m_distanceBetweenPickPoints.gameObject.SetActive(true);
                    break;
                // Basket and choker rigs, with or without a spreader, expose only the single
                // distance between pick points.
                case CRPP_Rigging.RigType.DoubleBasket:
                case CRPP_Rigging.RigType.OneSpreaderDoubleBasket:
                case CRPP_Rigging.RigType.DoubleChoker:
                case CRPP_Rigging.RigType.OneSpreaderDoubleChoker:
                    m_distanceBetweenPickPoints.gameObject.SetActive(true);
                    break;
                case CRPP_Rigging.RigType.OneSnatchBlockZ:
                    m_distanceBetweenPickPoints.gameObject.SetActive(true);
                    break;
                // Z-axis double snatch block rigs use the inner and outer distances instead of an
                // X/Z pair.
                case CRPP_Rigging.RigType.TwoSnatchBlocksZ:
                case CRPP_Rigging.RigType.OneSpreaderTwoSnatchBlocksZ:
                    m_distanceBetweenInnerPickPoints.gameObject.SetActive(true);
                    m_distanceBetweenOuterPickPoints.gameObject.SetActive(true);
                    break;
                case CRPP_Rigging.RigType.OneSnatchBlockX:
                    m_distanceBetweenPickPoints.gameObject.SetActive(true);
                    break;
                case CRPP_Rigging.RigType.TwoSnatchBlocksX:
                case CRPP_Rigging.RigType.OneSpreaderTwoSnatchBlocksX:
                    m_xDistanceBetweenPickPoints.gameObject.SetActive(true);
                    m_zDistanceBetweenPickPoints.gameObject.SetActive(true);
                    break;
                // Some X-axis snatch block rigs add the Z distance to the inner and outer pair.
                // Others use only the X/Z pair or only inner and outer, as each case lists.
                case CRPP_Rigging.RigType.TwoSpreadersFourSnatchBlocksX:
                    m_distanceBetweenInnerPickPoints.gameObject.SetActive(true);
                    m_distanceBetweenOuterPickPoints.gameObject.SetActive(true);
                    m_zDistanceBetweenPickPoints.gameObject.SetActive(true);
                    break;
                case CRPP_Rigging.RigType.OneSpreaderFourSnatchBlocksX:
                    m_xDistanceBetweenPickPoints.gameObject.SetActive(true);
                    m_zDistanceBetweenPickPoints.gameObject.SetActive(true);
                    break;
                case CRPP_Rigging.RigType.ThreeSpreadersTwoSnatchBlocksX:
                    m_distanceBetweenInnerPickPoints.gameObject.SetActive(true);
                    m_distanceBetweenOuterPickPoints.gameObject.SetActive(true);
                    break;
                case CRPP_Rigging.RigType.ThreeSpreadersFourSnatchBlocksX:
                    m_xDistanceBetweenPickPoints.gameObject.SetActive(true);
                    m_zDistanceBetweenPickPoints.gameObject.SetActive(true);
                    break;
                case CRPP_Rigging.RigType.OneSpreaderSixSnatchBlocksX:
                    m_xDistanceBetweenPickPoints.gameObject.SetActive(true);
                    m_zDistanceBetweenPickPoints.gameObject.SetActive(true);
                    break;
                case CRPP_Rigging.RigType.ThreeSpreadersSixSnatchBlocksX:
                    m_xDistanceBetweenPickPoints.gameObject.SetActive(true);
                    m_zDistanceBetweenPickPoints.gameObject.SetActive(true);
                    break;
                case CRPP_Rigging.RigType.ThreeSnatchBlocksX:
                    m_distanceBetweenInnerPickPoints.gameObject.SetActive(true);
                    m_distanceBetweenOuterPickPoints.gameObject.SetActive(true);
                    break;
                case CRPP_Rigging.RigType.SixSnatchBlocksX:
                    m_distanceBetweenInnerPickPoints.gameObject.SetActive(true);
                    m_distanceBetweenOuterPickPoints.gameObject.SetActive(true);
                    m_zDistanceBetweenPickPoints.gameObject.SetActive(true);
                    break;
                case CRPP_Rigging.RigType.OneSpreaderSixSnatchBlocksX2:
                    m_distanceBetweenInnerPickPoints.gameObject.SetActive(true);
                    m_distanceBetweenOuterPickPoints.gameObject.SetActive(true);
                    m_zDistanceBetweenPickPoints.gameObject.SetActive(true);
                    break;
                case CRPP_Rigging.RigType.ThreeSpreadersSixSnatchBlocksX2:
                    m_distanceBetweenInnerPickPoints.gameObject.SetActive(true);
                    m_distanceBetweenOuterPickPoints.gameObject.SetActive(true);
                    m_zDistanceBetweenPickPoints.gameObject.SetActive(true);
                    break;
                case CRPP_Rigging.RigType.ThreeSpreadersTwelveSnatchBlocksX:
                    m_distanceBetweenInnerPickPoints.gameObject.SetActive(true);
                    m_distanceBetweenOuterPickPoints.gameObject.SetActive(true);
                    m_zDistanceBetweenPickPoints.gameObject.SetActive(true);
                    break;
            }
        }

        /// <summary>
        /// Builds one mini panel per rigging layer of the active hook, ordered from highest to
        /// lowest, and places them in the hierarchy starting at sibling index 2.
        /// </summary>
        void CreateMiniPanels()
        {
	        List<RiggingLayer> list = IXTELIXSingleton<RiggingController>.Instance.ActiveHookRiggingList;
	        // Sorts the returned list in place by the height of each layer's first object, highest
	        // first. Every layer must have at least one object. For example, layers at y = 1, 5
	        // and 3 come out as 5, 3, 1.
	        list.Sort(delegate (RiggingLayer layer1, RiggingLayer layer2) {
				// swapped position for greatest to least height
		        Vector3 layer2Position = layer2.LayerObjects[0].transform.position;
		        return layer2Position.y.CompareTo(layer1.LayerObjects[0].transform.position.y);
	        });

	        // Panels are inserted from sibling index 2 onward, after the first two children of
	        // this transform, in sorted order.
	        int iCurrentPanelIndex = 2;

	        for (int i = 0; i < list.Count; ++i)
			{
				GameObject newPanel;
				switch (list[i].LayerDescription)
				{
					// Base layers get no panel and do not use up a sibling index.
					case BaseLogic.LayerType.BASE:
						continue;
					case BaseLogic.LayerType.HOIST_LINE:
						newPanel = Instantiate(editHookMiniPanelPrefab, transform);
						newPanel.transform.SetSiblingIndex(iCurrentPanelIndex++);
						// Each panel manager receives its layer through PreAssignedInit
						// immediately after being instantiated.
						newPanel.GetComponent<RiggingEditHookPanelManager>().PreAssignedInit(list[i]);
						editMiniPanels.Add(newPanel);
						break;
					case BaseLogic.LayerType.SLINGS:
						newPanel = Instantiate(editSlingMiniPanelPrefab, transform);
						newPanel.transform.SetSiblingIndex(iCurrentPanelIndex++);
						newPanel.GetComponent<RiggingEditSlingPanelManager>().PreAssignedInit(list[i]);
						editMiniPanels.Add(newPanel);
						break;
					case BaseLogic.LayerType.SPREADER_BAR:
						newPanel = Instantiate(editSpreaderMiniPanelPrefab, transform);
						newPanel.transform.SetSiblingIndex(iCurrentPanelIndex++);
						newPanel.GetComponent<RiggingEditSpreaderPanelManager>().PreAssignedInit(list[i]);
						editMiniPanels.Add(newPanel);
						break;
					case BaseLogic.LayerType.SNATCH_BLOCK:
						newPanel = Instantiate(editSnatchBlockMiniPanelPrefab, transform);
						newPanel.transform.SetSiblingIndex(iCurrentPanelIndex++);
						newPanel.GetComponent<RiggingEditSnatchBlockPanelManager>().PreAssignedInit(list[i]);
						editMiniPanels.Add(newPanel);
						break;
				}
			}
        }
        /// <summary>
        /// Refreshes, transform values only, every mini panel except the one showing the object
        /// being edited, so edits made elsewhere show up without overwriting the active panel.
        /// </summary>
        public void UpdateActiveMiniPanels(GameObject _activeObj)
        {
	        for (int i = 0; i < editMiniPanels.Count; ++i)
	        {
		        // The panel's manager type is checked in this order: hook, spreader, snatch block,
		        // sling. Only the first match is refreshed.
		        if (editMiniPanels[i].GetComponent<RiggingEditHookPanelManager>() != null)
		        {
			        if (editMiniPanels[i].GetComponent<RiggingEditHookPanelManager>().ObjectDataDisplay.gameObject != _activeObj)
			        {
				        editMiniPanels[i].GetComponent<RiggingEditHookPanelManager>().UpdateEditorValues(true);
			        }
		        }
		        else if (editMiniPanels[i].GetComponent<RiggingEditSpreaderPanelManager>() != null)
		        {
			        if (editMiniPanels[i].GetComponent<RiggingEditSpreaderPanelManager>().ObjectDataDisplay.gameObject != _activeObj)
			        {
				        editMiniPanels[i].GetComponent<RiggingEditSpreaderPanelManager>().UpdateEditorValues(true);
			        }
		        }
		        else if (editMiniPanels[i].GetComponent<RiggingEditSnatchBlockPanelManager>() != null)
		        {
			        if (editMiniPanels[i].GetComponent<RiggingEditSnatchBlockPanelManager>().ObjectDataDisplay.gameObject != _activeObj)
			        {
				        editMiniPanels[i].GetComponent<RiggingEditSnatchBlockPanelManager>().UpdateEditorValues(true);
			        }
		        }
		        else if (editMiniPanels[i].GetComponent<RiggingEditSlingPanelManager>() != null)
		        {
			        if (editMiniPanels[i].GetComponent<RiggingEditSlingPanelManager>().ObjectDataDisplay.gameObject != _activeObj)
			        {
				        editMiniPanels[i].GetComponent<RiggingEditSlingPanelManager>().UpdateEditorValues(true);
			        }
		        }
	        }
        }
		#endregion

	}
}
