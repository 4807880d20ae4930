/*
 * Keeps the editor's crane top and bottom bars in step with a server through the
 * NetworkedPanelManager base, using a single TopAndBottomBarParameter. UpdateMenu stores each
 * incoming parameter, clears its per-field change flags and renders it: which editors are shown,
 * the crane dropdown, the fixed boom and jib choices, the lock icon, up to three crane rows, the
 * warning highlights and crane 1's GBP result cells. User edits go the other way. An end-edit or
 * dropdown handler sets _SomethingChanged and a per-field flag on that same stored parameter.
 * SendServerUpdates then copies every editor value into it through UpdateMenuParameters before the
 * base posts it. The respondingToCraneChange and responseToChangeCrane flags stop edits that fire
 * while a newly selected crane is being loaded from being posted back.
 */
using Battlehub.UIControls.TooltipControl;
using Battlehub.Utils;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Battlehub.RTEditor
{
    /// <summary>
    /// The handlers and UpdateMenuParameters read TopAndBottomBarParameter directly, and the
    /// property starts out null. UpdateMenu must therefore have stored a parameter before any
    /// editor, dropdown or button event reaches this class.
    /// </summary>
    public class TopAndBottomBar : NetworkedPanelManager
    {
        /// <summary>
        /// Each FillCraneTables pass replaces this tooltip's Text with crane 1's capacity tooltip
        /// text.
        /// </summary>
        [SerializeField]
        private Tooltip CapacityTooltip;
        /// <summary>
        /// Shows craneLabel1 as received, while the CurCraneName label shows litCrane1 with any
        /// leading enumeration removed.
        /// </summary>
        [SerializeField]
        private Tooltip CraneNameTooltip;
        /// <summary>
        /// LockedImage, UnlockedImage and TiltUpImage work as one group. For each of the three lock
        /// URLs it recognises, UpdateLockLoadStatus leaves exactly one of them active.
        /// </summary>
        [SerializeField]
        private GameObject LockedImage;
        [SerializeField]
        private GameObject UnlockedImage;
        [FormerlySerializedAs("TiltImage")]
        [SerializeField]
        private GameObject TiltUpImage;
        public TMP_Text CurrentLiftPlanName;

        // ADD and DELETE buttons
        [Header("Add and Delete Crane Buttons")]
        [SerializeField]
        private GameObject AddCraneButton;
        [SerializeField]
        private GameObject RemoveCraneButton;

        // Warning Section
        [Space(10)]
        [Header("Warning Section")]
        [SerializeField]
        private GameObject InsufficientCapacityText;
        [SerializeField]
        private TMP_Text WarningText;
        [SerializeField]
        private GameObject InsufficientCapacityIcon;
        [SerializeField]
        private GameObject Crane2InsufficientCapacityText;
        [SerializeField]
        private TMP_Text Crane2WarningText;
        [SerializeField]
        private GameObject Crane2InsufficientCapacityIcon;
        [SerializeField]
        private GameObject Crane3InsufficientCapacityText;
        [SerializeField]
        private TMP_Text Crane3WarningText;
        [SerializeField]
        private GameObject Crane3InsufficientCapacityIcon;

        // CSS
        [Space(10)]
        [Header("CSS Fields")]
        [SerializeField]
        private Image CapacityCSS;
        [SerializeField]
        private Image WeightCSS;
        [SerializeField]
        private Image RadiusCSS;
        [SerializeField]
        private Image CapacityCSSCrane2;
        [SerializeField]
        private Image WeightCSSCrane2;
        [SerializeField]
        private Image RadiusCSSCrane2;
        [SerializeField]
        private Image CapacityCSSCrane3;
        [SerializeField]
        private Image WeightCSSCrane3;
        [SerializeField]
        private Image RadiusCSSCrane3;

        /// <summary>
        /// Holds the latest parameter from the server. UpdateMenu replaces it. The Set handlers and
        /// UpdateMenuParameters write into this same object, and GetUpdatedParameter returns it for
        /// posting, so server data and local edits share one instance until the next update
        /// arrives.
        /// </summary>
        private TopAndBottomBarParameter _topAndBottomBarParameter;
        public TopAndBottomBarParameter TopAndBottomBarParameter
        {
            set => _topAndBottomBarParameter = value;
            get => _topAndBottomBarParameter;
        }


        // dropdone and Crane 1 variables
        [Space(10)]
        [Header("Crane Dropdown and Top Bar")]
        public TMP_Dropdown CraneDropdown;
        [SerializeField]
        private TMP_Text CurCraneName;
        /// <summary>
        /// Each FloatEditor is paired in CreateProperties with a float property backed by the plain
        /// field after it. For example, CurCraneRadius goes through CurCraneRadiusFloat to
        /// curCraneRadius. The server text is parsed into that field by FillCraneTables or
        /// UpdateMenu.
        /// </summary>
        [SerializeField]
        private FloatEditor CurCraneRadius;
        private float curCraneRadius = 0.0f;
        [SerializeField]
        private TMP_Text CurCraneTipHeight;
        [SerializeField]
        private TMP_Text CurCraneCapacity;
        /// <summary>
        /// Holds crane 1's load weight text exactly as the server sent it. The LoadWeight property
        /// parses this text back into a number.
        /// </summary>
        [SerializeField]
        private TMP_Text CurCraneLoadWeight;

        // Crane 2
        [Header("MultiLift: Secondary Crane")]
        [SerializeField]
        private GameObject SecondaryCraneContainer;
        /// <summary>
        /// FillCraneTables writes these row 2 widgets only while craneRow2Visible is true.
        /// SecondaryCraneContainer is the object that is toggled for the whole row.
        /// </summary>
        [SerializeField]
        private TMP_Text SecondaryCraneName;
        [SerializeField]
        private FloatEditor SecondaryCraneRadius;
        private float secondaryCraneRadius = 0.0f;
        [SerializeField]
        private TMP_Text SecondaryCraneTipHeight;
        [SerializeField]
        private TMP_Text SecondaryCraneCapacity;
        [SerializeField]
        private TMP_Text SecondaryCraneLoadWeight;

        // Crane 3
        [Header("MultiLift: Third Crane")]
        [SerializeField]
        private GameObject ThirdCraneContainer;
        /// <summary>
        /// These row 3 widgets follow the same rule as row 2, keyed on craneRow3Visible and toggled
        /// through ThirdCraneContainer.
        /// </summary>
        [SerializeField]
        private TMP_Text ThirdCraneName;
        [SerializeField]
        private FloatEditor ThirdCraneRadius;
        private float thirdCraneRadius = 0.0f;
        [SerializeField]
        private TMP_Text ThirdCraneTipHeight;
        [SerializeField]
        private TMP_Text ThirdCraneCapacity;
        [SerializeField]
        private TMP_Text ThirdCraneLoadWeight;

        // center pins
        [Space(10)]
        [Header("Bottom Bar Input Fields")]
        [SerializeField]
        private FloatEditor CurCraneCenterPinX;
        private float curCraneCenterPinX = 0.0f;
        [SerializeField]
        private FloatEditor CurCraneCenterPinY;
        private float curCraneCenterPinY = 0.0f;
        [SerializeField]
        private FloatEditor CurCraneCenterPinZ;
        private float curCraneCenterPinZ = 0.0f;

        // carrier and swing
        [SerializeField]
        private FloatEditor CurCraneCarrierAngle;
        private float curCraneCarrierAngle = 0.0f;
        [SerializeField]
        private FloatEditor CurCraneSwingAngle;
        private float curCraneSwingAngle = 0.0f;

        // Boom Angle
        [SerializeField]
        private FloatEditor CurCraneBoomAngle;
        private float curCraneBoomAngle = 0.0f;
        [SerializeField]
        private DropDownEditor CurCraneFixedBoomAngle;
        /// <summary>
        /// Index of the chosen fixed boom angle option, bound to CurCraneFixedBoomAngle in
        /// CreateProperties. UpdateMenuParameters sends this index as lstBA.selectedIndex, but it
        /// takes the option text from the dropdown itself.
        /// </summary>
        private int fixedBoomAngle = 0;

        // jib offset
        [SerializeField]
        private FloatEditor CurCraneJibOffset;
        private float curCraneJibOffset = 0.0f;
        /// <summary>
        /// A plain TMP_Dropdown, not bound through CreateProperties. Its value and option text are
        /// read directly in UpdateMenuParameters, and its changes arrive through
        /// OnFixedJibOffsetDropdownValueChanged.
        /// </summary>
        [SerializeField]
        private TMP_Dropdown CurCraneFixedJibOffset;
        /// <summary>
        /// UpdateFixedOffsetEditors shows and hides these as one group. Every element must be
        /// assigned, because the loops read activeSelf on each element without a null check.
        /// </summary>
        [SerializeField]
        private GameObject[] JibOffsetContainers;
        private int fixedJibOffset = 0;

        // hook height
        [SerializeField]
        private FloatEditor CurCraneHookHeight;
        private float curCraneHookHeight = 0.0f;

        // load coord x, y, z and lock load
        [SerializeField]
        private FloatEditor CurCraneLoadX;
        private float curCraneLoadX = 0.0f;
        [SerializeField]
        private FloatEditor CurCraneLoadY;
        private float curCraneLoadY = 0.0f;
        [SerializeField]
        private FloatEditor CurCraneLoadZ;
        private float curCraneLoadZ = 0.0f;
        /// <summary>
        /// Optional: SetupInputFieldListeners attaches OnLoadLockClicked only when a button is
        /// assigned.
        /// </summary>
        [SerializeField]
        private Button LoadLockButton;



        public string CurCraneNameString
        {
            get { return curCraneName; }
            set { curCraneName = value; }
        }
        /// <summary>
        /// FillCraneTables sets this from txtLR1, and UpdateMenuParameters writes it back to
        /// txtLR1. It is the only radius that goes both ways.
        /// </summary>
        public float CurCraneRadiusFloat
        {
            get { return curCraneRadius; }
            set { curCraneRadius = value; }
        }

        /// <summary>
        /// The second and third crane radii only flow in, from txtLR2 and txtLR3.
        /// UpdateMenuParameters never copies them back into the parameter.
        /// </summary>
        public string SecondaryCraneNameString
        {
            get { return secondaryCraneName; }
            set { secondaryCraneName = value; }
        }
        public float SecondaryCraneRadiusFloat
        {
            get { return secondaryCraneRadius; }
            set { secondaryCraneRadius = value; }
        }

        public string ThirdCraneNameString
        {
            get { return thirdCraneName; }
            set { thirdCraneName = value; }
        }
        public float ThirdCraneRadiusFloat
        {
            get { return thirdCraneRadius; }
            set { thirdCraneRadius = value; }
        }
        /// <summary>
        /// Reads the weight back from the label with float.Parse, which uses the current culture
        /// and throws a FormatException on empty or non-numeric text. The setter formats with
        /// "0.##", so 1234.567 becomes "1234.57" and 5 becomes "5".
        /// </summary>
        public float LoadWeight
        {
            get { return float.Parse(CurCraneLoadWeight.text); }
            set { CurCraneLoadWeight.text = value.ToString("0.##"); }
        }
        /// <summary>
        /// The centre pin, angle, jib, hook and load properties share one round trip. UpdateMenu
        /// parses the server text into them, and UpdateMenuParameters formats them back with
        /// "0.##".
        /// </summary>
        public float CurCraneCenterPinXFloat
        {
            get { return curCraneCenterPinX; }
            set { curCraneCenterPinX = value; }
        }
        public float CurCraneCenterPinYFloat
        {
            get { return curCraneCenterPinY; }
            set { curCraneCenterPinY = value; }
        }
        public float CurCraneCenterPinZFloat
        {
            get { return curCraneCenterPinZ; }
            set { curCraneCenterPinZ = value; }
        }
        public float CurCraneCarrierAngleFloat
        {
            get { return curCraneCarrierAngle; }
            set { curCraneCarrierAngle = value; }
        }
        public float CurCraneSwingAngleFloat
        {
            get { return curCraneSwingAngle; }
            set { curCraneSwingAngle = value; }
        }
        public float CurCraneBoomAngleFloat
        {
            get { return curCraneBoomAngle; }
            set { curCraneBoomAngle = value; }
        }
        public int FixedBoomAngle
        {
            get { return fixedBoomAngle; }
            set { fixedBoomAngle = value; }
        }
        public float CurCraneJibOffsetFloat
        {
            get { return curCraneJibOffset; }
            set { curCraneJibOffset = value; }
        }
        public int FixedJibOffset
        {
            get { return fixedJibOffset; }
            set { fixedJibOffset = value; }
        }
        public float CurCraneHookHeightFloat
        {
            get { return curCraneHookHeight; }
            set { curCraneHookHeight = value; }
        }
        public float CurCraneLoadXFloat
        {
            get { return curCraneLoadX; }
            set { curCraneLoadX = value; }
        }
        public float CurCraneLoadYFloat
        { 
            get { return curCraneLoadY; }
            set { curCraneLoadY = value; }
        }
        public float CurCraneLoadZFloat
        {
            get { return curCraneLoadZ; }
            set { curCraneLoadZ = value; }
        }
        
        /// <summary>
        /// These crane-name backing fields are changed only through the three name properties.
        /// FillCraneTables writes the visible name labels directly instead.
        /// </summary>
        private string curCraneName = "";
        private string secondaryCraneName = "";
        private string thirdCraneName = "";

        // GBP photos
        private const string panelOutriggerLoadVisibleImageURL = "/Images/GBP/OutriggerLoads2.png";
        /// <summary>
        /// The outrigger and mat pressure cells use these fixed paths with
        /// URILibrary.GBPResultsImage. The crawler cell uses the image URL that the server sends
        /// instead.
        /// </summary>
        private const string panelMatPressureVisibleImageURL = "/Images/GBP/MatPressure.png.png";
#region GBP Cells
        // cell for Crawler load in the results panel
        [Space(10)]
        [Header("GBP Results")]
        
        // crane 1
        [Header("Crane 1")]
        [Header("Panel Crawler Load")]
        [SerializeField]
        private GameObject panelCrawlerLoad;
        /// <summary>
        /// This image receives the server-supplied crawler chart. The heel, length and toe labels
        /// below are filled only when that URL is non-empty.
        /// </summary>
        [SerializeField]
        private GameObject crawlerLoadImage1;
        [SerializeField]
        private TMP_Text crawlerHeelValue1;
        [SerializeField]
        private TMP_Text crawlerLengthValue1;
        [SerializeField]
        private TMP_Text crawlerToeValue1;
        // cell for outrigger load in the results panel
        [Header("Panel Outrigger Load")]
        [SerializeField]
        private GameObject panelOutriggerLoad;
        [SerializeField]
        private GameObject outriggerLoadImage1;
        [SerializeField]
        private TMP_Text outriggerLoadValue1;
        // cell for Duals Mat Pressure in results
        [Header("Panel Mat Pressure")]
        [SerializeField]
        private GameObject panelMatPressure;
        [SerializeField]
        private GameObject matPressureImage1;
        [SerializeField]
        private TMP_Text matPressureValue1;  // Mat Pressure Value


        // crane 2
        [Space(10)]
        [Header("Crane 2")]
        // cell for Crawler load in the results panel
        [Header("Panel Crawler Load")]
        [SerializeField]
        private GameObject panelCrawlerLoadCrane2;
        /// <summary>
        /// The crane 2 and crane 3 result cells mirror crane 1's layout. FillGBPCells reads only
        /// craneLoads1 and writes only the crane 1 cells.
        /// </summary>
        [SerializeField]
        private GameObject crawlerLoadImage1Crane2;
        [SerializeField]
        private TMP_Text crawlerHeelValue1Crane2;
        [SerializeField]
        private TMP_Text crawlerLengthValue1Crane2;
        [SerializeField]
        private TMP_Text crawlerToeValue1Crane2;
        // cell for outrigger load in the results panel
        [Header("Panel Outrigger Load")]
        [SerializeField]
        private GameObject panelOutriggerLoadCrane2;
        [SerializeField]
        private GameObject outriggerLoadImage1Crane2;
        [SerializeField]
        private TMP_Text outriggerLoadValue1Crane2;
        // cell for Duals Mat Pressure in results
        [Header("Panel Mat Pressure")]
        [SerializeField]
        private GameObject panelMatPressureCrane2;
        [SerializeField]
        private GameObject matPressureImage1Crane2;
        [SerializeField]
        private TMP_Text matPressureValue1Crane2;  // Mat Pressure Value

        // crane 3
        [Space(10)]
        [Header("Crane 3")]
        // cell for Crawler load in the results panel
        [Header("Panel Crawler Load")]
        [SerializeField]
        private GameObject panelCrawlerLoadCrane3;
        [SerializeField]
        private GameObject crawlerLoadImage1Crane3;
        [SerializeField]
        private TMP_Text crawlerHeelValue1Crane3;
        [SerializeField]
        private TMP_Text crawlerLengthValue1Crane3;
        [SerializeField]
        private TMP_Text crawlerToeValue1Crane3;
        // cell for outrigger load in the results panel
        [Header("Panel Outrigger Load")]
        [SerializeField]
        private GameObject panelOutriggerLoadCrane3;
        [SerializeField]
        private GameObject outriggerLoadImage1Crane3;
        [SerializeField]
        private TMP_Text outriggerLoadValue1Crane3;
        // cell for Duals Mat Pressure in results
        [Header("Panel Mat Pressure")]
        [SerializeField]
        private GameObject panelMatPressureCrane3;
        [SerializeField]
        private GameObject matPressureImage1Crane3;
        [SerializeField]
        private TMP_Text matPressureValue1Crane3;  // Mat Pressure Value



#endregion GBP Cells
        // bottom increments and decrements
        [Space(10)]
        [Header("Increment and Decrement Bottom Buttons")]
        [SerializeField]
        private GameObject CurCraneCenterPinXIncButton;
        [SerializeField]
        private GameObject CurCraneCenterPinXDecButton;
        [SerializeField]
        private GameObject CurCraneCenterPinYIncButton;
        [SerializeField]
        private GameObject CurCraneCenterPinYDecButton;
        [SerializeField]
        private GameObject CurCraneCenterPinZIncButton;
        [SerializeField]
        private GameObject CurCraneCenterPinZDecButton;
        [SerializeField]
        private GameObject CurCraneCarrierAngleIncButton;
        [SerializeField]
        private GameObject CurCraneCarrierAngleDecButton;
        [SerializeField]
        private GameObject CurCraneSwingAngleIncButton;
        [SerializeField]
        private GameObject CurCraneSwingAngleDecButton;
        [SerializeField]
        private GameObject CurCraneBoomAngleIncButton;
        [SerializeField]
        private GameObject CurCraneBoomAngleDecButton;
        [SerializeField]
        private GameObject CurCraneJibOffsetIncButton;
        [SerializeField]
        private GameObject CurCraneJibOffsetDecButton;
        [SerializeField]
        private GameObject CurCraneHookHeightIncButton;
        [SerializeField]
        private GameObject CurCraneHookHeightDecButton;
        [SerializeField]
        private GameObject CurCraneLoadXIncButton;
        [SerializeField]
        private GameObject CurCraneLoadXDecButton;
        [SerializeField]
        private GameObject CurCraneLoadYIncButton;
        [SerializeField]
        private GameObject CurCraneLoadYDecButton;
        [SerializeField]
        private GameObject CurCraneLoadZIncButton;
        [SerializeField]
        private GameObject CurCraneLoadZDecButton;

        /// <summary>
        /// UpdateLockLoadStatus compares these paths exactly against loadLockImageURL to choose the
        /// lock icon. Any other URL changes no icon.
        /// </summary>
        private const string tiltUpImageURL = "/Images/Icons/TiltUp.png";
        private const string lockedImageURL = "/Images/Icons/Locked_red.png";
        private const string unlockedImageURL = "/Images/Icons/Unlocked.png";

        /// <summary>
        /// Holds the last lock URL that was applied, so the icons are toggled only when the server
        /// sends a different one. It starts empty, so the first non-empty URL always applies.
        /// </summary>
        private string currentLockImage = "";
        /// <summary>
        /// Becomes true once CheckMenuState has raised its event and requested an update. Both
        /// dropdown handlers reset it after posting, so the next CheckMenuState call fires again.
        /// </summary>
        private bool m_updatedSinceLastPost;
        /// <summary>
        /// A dropdown handler sets this when the new index differs from the stored one, and clears
        /// it as soon as the post is sent.
        /// </summary>
        private bool m_postUpdateForChange = false;

        // Used for synchronization to avoid users sending updates when responding to changes made by another user.
        private bool updatingFromServer = false;
        /// <summary>
        /// Set when the user picks another crane and kept until the next UpdateMenu clears it.
        /// While it is set, the end-edit handlers ignore edits that fire as that crane's values are
        /// loaded.
        /// </summary>
        private bool respondingToCraneChange = false;

        /// <summary>
        /// The event is static, so subscribers hear it from any instance. CheckMenuState raises it
        /// at most once between resets of m_updatedSinceLastPost.
        /// </summary>
        public static event System.Action NetworkPanelManagerUpdate;

        /// <summary>
        /// Blanks the caption text of both fixed dropdowns, but only when both editors and both
        /// caption TMP_Text children are found. If any of them is missing, neither caption is
        /// changed.
        /// </summary>
        void Start()
        {
            if (null != CurCraneFixedBoomAngle && null != CurCraneFixedJibOffset
                && null != CurCraneFixedBoomAngle.transform.GetComponentInChildren<TMP_Text>()
                && null != CurCraneFixedJibOffset.transform.GetComponentInChildren<TMP_Text>())
            {
                CurCraneFixedBoomAngle.transform.GetComponentInChildren<TMP_Text>().text = "";
                CurCraneFixedJibOffset.transform.GetComponentInChildren<TMP_Text>().text = "";
            }
        }
        /// <summary>
        /// Properties are bound before listeners are attached. ClearPanel zeroes crane 1's fields
        /// before the dropdown listeners exist. The first server update is requested only after
        /// every editor, dropdown and handler has been wired.
        /// </summary>
        public override void Init()
        {
            base.Init();

            CreateProperties();
            SetupInputFieldListeners();
            ClearPanel();

            // setup dropdowns
            CraneDropdown.onValueChanged.AddListener((int val) => { OnCraneDropdownValueChanged(val); });
            CurCraneFixedJibOffset.onValueChanged.AddListener((int val) => { OnFixedJibOffsetDropdownValueChanged(val); });

            CurCraneCenterPinX.OnEndEditAction += new System.Action(LockInputFields);

            //interface with controller and be all ready.
            RequestServerUpdate();
        }

        /// <summary>
        /// Passes each FloatEditor, and the fixed boom DropDownEditor, to
        /// BHPropertyUtil.CreateProperty together with a strongly typed accessor for one of this
        /// class's properties and a localization key. The three radius editors share one key. The
        /// fixed boom editor reuses the boom angle key with the int FixedBoomAngle property.
        /// </summary>
        public override void CreateProperties()
        {
            base.CreateProperties();

            BHPropertyUtil.CreateProperty(
                CurCraneRadius,
                this,
                Strong.PropertyInfo<TopAndBottomBar, float>(x => x.CurCraneRadiusFloat, null),
                m_localization,
                "ID_RTEditor_UnityWindowInfoBarPanelManager_CraneRadius",
                ""
            );

            BHPropertyUtil.CreateProperty(
                SecondaryCraneRadius,
                this,
                Strong.PropertyInfo<TopAndBottomBar, float>(x => x.SecondaryCraneRadiusFloat, null),
                m_localization,
                "ID_RTEditor_UnityWindowInfoBarPanelManager_CraneRadius",
                ""
            );

            BHPropertyUtil.CreateProperty(
                ThirdCraneRadius,
                this,
                Strong.PropertyInfo<TopAndBottomBar, float>(x => x.ThirdCraneRadiusFloat, null),
                m_localization,
                "ID_RTEditor_UnityWindowInfoBarPanelManager_CraneRadius",
                ""
            );

            BHPropertyUtil.CreateProperty(
                CurCraneCenterPinX,
                this,
                Strong.PropertyInfo<TopAndBottomBar, float>(x => x.CurCraneCenterPinXFloat, null),
                m_localization,
                "ID_RTEditor_UnityWindowInfoBarPanelManager_CraneCenterPinX",
                ""
            );

            BHPropertyUtil.CreateProperty(
                CurCraneCenterPinY,
                this,
                Strong.PropertyInfo<TopAndBottomBar, float>(x => x.CurCraneCenterPinYFloat, null),
                m_localization,
                "ID_RTEditor_UnityWindowInfoBarPanelManager_CraneCenterPinY",
                ""
            );

            BHPropertyUtil.CreateProperty(
                CurCraneCenterPinZ,
                this,
                Strong.PropertyInfo<TopAndBottomBar, float>(x => x.CurCraneCenterPinZFloat, null),
                m_localization,
                "ID_RTEditor_UnityWindowInfoBarPanelManager_CraneCenterPinZ",
                ""
            );

            BHPropertyUtil.CreateProperty(
                CurCraneCarrierAngle,
                this,
                Strong.PropertyInfo<TopAndBottomBar, float>(x => x.CurCraneCarrierAngleFloat, null),
                m_localization,
                "ID_RTEditor_UnityWindowInfoBarPanelManager_CraneCarrierAngle",
                ""
            );
            BHPropertyUtil.CreateProperty(
                CurCraneSwingAngle,
                this,
                Strong.PropertyInfo<TopAndBottomBar, float>(x => x.CurCraneSwingAngleFloat, null),
                m_localization,
                "ID_RTEditor_UnityWindowInfoBarPanelManager_CraneSwingAngle",
                ""
            );
            BHPropertyUtil.CreateProperty(
                CurCraneBoomAngle,
                this,
                Strong.PropertyInfo<TopAndBottomBar, float>(x => x.CurCraneBoomAngleFloat, null),
                m_localization,
                "ID_RTEditor_UnityWindowInfoBarPanelManager_CraneBoomAngle",
                ""
            );
            BHPropertyUtil.CreateProperty(
                CurCraneFixedBoomAngle,
                this,
                Strong.PropertyInfo<TopAndBottomBar, int>(x => x.FixedBoomAngle, null),
                m_localization,
                "ID_RTEditor_UnityWindowInfoBarPanelManager_CraneBoomAngle",
                ""
            );
            BHPropertyUtil.CreateProperty(
                CurCraneJibOffset,
                this,
                Strong.PropertyInfo<TopAndBottomBar, float>(x => x.CurCraneJibOffsetFloat, null),
                m_localization,
                "ID_RTEditor_UnityWindowInfoBarPanelManager_CraneJibOffset",
                ""
            );
            BHPropertyUtil.CreateProperty(
                CurCraneHookHeight,
                this,
                Strong.PropertyInfo<TopAndBottomBar, float>(x => x.CurCraneHookHeightFloat, null),
                m_localization,
                "ID_RTEditor_UnityWindowInfoBarPanelManager_CraneHookHeight",
                ""
            );
            BHPropertyUtil.CreateProperty(
                CurCraneLoadX,
                this,
                Strong.PropertyInfo<TopAndBottomBar, float>(x => x.CurCraneLoadXFloat, null),
                m_localization,
                "ID_RTEditor_UnityWindowInfoBarPanelManager_CraneLoadX",
                ""
            );
            BHPropertyUtil.CreateProperty(
                CurCraneLoadY,
                this,
                Strong.PropertyInfo<TopAndBottomBar, float>(x => x.CurCraneLoadYFloat, null),
                m_localization,
                "ID_RTEditor_UnityWindowInfoBarPanelManager_CraneLoadY",
                ""
            );
            BHPropertyUtil.CreateProperty(
                CurCraneLoadZ,
                this,
                Strong.PropertyInfo<TopAndBottomBar, float>(x => x.CurCraneLoadZFloat, null),
                m_localization,
                "ID_RTEditor_UnityWindowInfoBarPanelManager_CraneLoadZ",
                ""
            );
        }

        /// <summary>
        /// Routes each crane 1 editor's end-edit to its Set handler through BHPropertyUtil. The
        /// fixed boom angle uses the enum-field variant. The second and third radius editors get no
        /// handler here. The lock button is hooked up only when it is assigned.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();
            BHPropertyUtil.OnEndEditListenerToIF(CurCraneRadius.transform, SetCraneRadius);
            BHPropertyUtil.OnEndEditListenerToIF(CurCraneCenterPinX.transform, SetCraneCenterPinX);
            BHPropertyUtil.OnEndEditListenerToIF(CurCraneCenterPinY.transform, SetCraneCenterPinY);
            BHPropertyUtil.OnEndEditListenerToIF(CurCraneCenterPinZ.transform, SetCraneCenterPinZ);
            BHPropertyUtil.OnEndEditListenerToIF(CurCraneCarrierAngle.transform, SetCraneCarrierAngle);
            BHPropertyUtil.OnEndEditListenerToIF(CurCraneSwingAngle.transform, SetCraneSwingAngle);
            BHPropertyUtil.OnEndEditListenerToIF(CurCraneBoomAngle.transform, SetCraneBoomAngle);
            BHPropertyUtil.OnEndEditListenerToEnumField(CurCraneFixedBoomAngle.transform, SetCraneFixedBoomAngle);
            BHPropertyUtil.OnEndEditListenerToIF(CurCraneJibOffset.transform, SetJibOffset);
            BHPropertyUtil.OnEndEditListenerToIF(CurCraneHookHeight.transform, SetCraneHookHeight);
            BHPropertyUtil.OnEndEditListenerToIF(CurCraneLoadX.transform, SetCraneLoadX);
            BHPropertyUtil.OnEndEditListenerToIF(CurCraneLoadY.transform, SetCraneLoadY);
            BHPropertyUtil.OnEndEditListenerToIF(CurCraneLoadZ.transform, SetCraneLoadZ);
            if (null != LoadLockButton)
            {
                LoadLockButton.onClick.AddListener(OnLoadLockClicked);
            }

        }

        /// <summary>
        /// Resets crane 1's name label to empty, its number labels to "0" and its backing fields to
        /// 0. It also hides the crane 1 warning objects and all nine CSS highlights. Crane rows 2
        /// and 3, the name backing fields and the GBP cells are left as they are.
        /// </summary>
        public override void ClearPanel()
        {
            base.ClearPanel();
            CurCraneName.text = "";
            CurCraneRadiusFloat = 0.0f;
            CurCraneTipHeight.text = "0";
            CurCraneCapacity.text = "0";
            CurCraneLoadWeight.text = "0";
            CurCraneCenterPinXFloat = 0.0f;
            CurCraneCenterPinYFloat = 0.0f;
            CurCraneCenterPinZFloat = 0.0f;
            CurCraneCarrierAngleFloat = 0.0f;
            CurCraneSwingAngleFloat = 0.0f;
            CurCraneBoomAngleFloat = 0.0f;
            CurCraneJibOffsetFloat = 0.0f;
            CurCraneHookHeightFloat = 0.0f;
            CurCraneLoadXFloat = 0.0f;
            CurCraneLoadYFloat = 0.0f;
            CurCraneLoadZFloat = 0.0f;

            if (null != InsufficientCapacityText)
            {
                InsufficientCapacityText.SetActive(false);
            }
            if (null != InsufficientCapacityIcon)
            {
                InsufficientCapacityIcon.SetActive(false);
            }
            if (null != CapacityCSS)
            {
                CapacityCSS.gameObject.SetActive(false);
            }
            if (null != WeightCSS)
            {
                WeightCSS.gameObject.SetActive(false);
            }
            if (null != RadiusCSS)
            {
                RadiusCSS.gameObject.SetActive(false);
            }
            if (null != CapacityCSSCrane2)
            {
                CapacityCSSCrane2.gameObject.SetActive(false);
            }
            if (null != WeightCSSCrane2)
            {
                WeightCSSCrane2.gameObject.SetActive(false);
            }
            if (null != RadiusCSSCrane2)
            {
                RadiusCSSCrane2.gameObject.SetActive(false);
            }
            if (null != CapacityCSSCrane3)
            {
                CapacityCSSCrane3.gameObject.SetActive(false);
            }
            if (null != WeightCSSCrane3)
            {
                WeightCSSCrane3.gameObject.SetActive(false);
            }
            if (null != RadiusCSSCrane3)
            {
                RadiusCSSCrane3.gameObject.SetActive(false);
            }
            if (null != WarningText)
            {
                WarningText.gameObject.SetActive(false);
            }

        }
        /// <summary>
        /// Raises NetworkPanelManagerUpdate and requests a server update only on the first call
        /// after m_updatedSinceLastPost was cleared. Later calls do nothing until a dropdown post
        /// or the UpdatedSinceLastPost setter clears the flag again.
        /// </summary>
        public void CheckMenuState()
        {
            if (!m_updatedSinceLastPost)
            {
                m_updatedSinceLastPost = true;
                NetworkPanelManagerUpdate?.Invoke();
                RequestServerUpdate();
            }
        }
        /// <summary>
        /// Lets callers re-arm or silence CheckMenuState. Setting it false lets the next call raise
        /// the event, and setting it true suppresses the event.
        /// </summary>
        public bool UpdatedSinceLastPost
        {
            get
            {
                return m_updatedSinceLastPost;
            }
            set
            {
                m_updatedSinceLastPost = value;
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException for any other AbstractParameter subclass. A null
        /// argument gets through the cast, but the first member access on the stored parameter
        /// below then throws NullReferenceException.
        /// </summary>
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            TopAndBottomBarParameter = (TopAndBottomBarParameter)_abstractParameter;

            // The chart radius display is refreshed on every server update, but only while that
            // setting is enabled.
            if (SettingsManager.Instance.ShowLoadChartRadius)
            {
                ChartRadius.UpdateChartRadius();
            }

            // ensure that no updates are posted to controller when responding to change crane
            if(respondingToCraneChange != TopAndBottomBarParameter.responseToChangeCrane && respondingToCraneChange)
            {
                // Only the case where the local flag is true and the parameter's flag is false is
                // copied. For example, after a crane switch the server reply may carry
                // responseToChangeCrane false. Forcing it to true here makes every Set handler
                // return early while the fields below are refreshed.
                TopAndBottomBarParameter.responseToChangeCrane = respondingToCraneChange;
            }

            // Clearing these per-field flags on each update means a later post marks only the
            // fields edited after this update.
            TopAndBottomBarParameter.centerPinXChanged = false;
            TopAndBottomBarParameter.centerPinYChanged = false;
            TopAndBottomBarParameter.centerPinZChanged = false;
            TopAndBottomBarParameter.carrierAngleChanged = false;
            TopAndBottomBarParameter.swingAngleChanged = false;
            TopAndBottomBarParameter.boomAngleChanged = false;
            TopAndBottomBarParameter.jibOffsetChanged = false;
            TopAndBottomBarParameter.hookHeightChanged = false;
            TopAndBottomBarParameter.loadXChanged = false;
            TopAndBottomBarParameter.loadYChanged = false;
            TopAndBottomBarParameter.loadZChanged = false;

            // Each editor is shown only when its server field is interactable, so a
            // non-interactable field is hidden rather than greyed out. The fixed boom editor
            // toggles its inner m_input object instead of itself.
            CurCraneCenterPinX.gameObject.SetActive(TopAndBottomBarParameter.txtCPX.interactable);
            CurCraneCenterPinY.gameObject.SetActive(TopAndBottomBarParameter.txtCPY.interactable);
            CurCraneCenterPinZ.gameObject.SetActive(TopAndBottomBarParameter.txtCPZ.interactable);

            CurCraneCarrierAngle.gameObject.SetActive(TopAndBottomBarParameter.txtCA.interactable);
            CurCraneSwingAngle.gameObject.SetActive(TopAndBottomBarParameter.txtSA.interactable);

            CurCraneBoomAngle.gameObject.SetActive(TopAndBottomBarParameter.txtBA.interactable);
            CurCraneFixedBoomAngle.m_input.gameObject.SetActive(TopAndBottomBarParameter.lstBA.interactable);

            CurCraneJibOffset.gameObject.SetActive(TopAndBottomBarParameter.txtJO.interactable);
            CurCraneFixedJibOffset.gameObject.SetActive(TopAndBottomBarParameter.lstJO.interactable);

            CurCraneHookHeight.gameObject.SetActive(TopAndBottomBarParameter.txtHH.interactable);

            CurCraneLoadX.gameObject.SetActive(TopAndBottomBarParameter.txtLoadX.interactable);
            CurCraneLoadY.gameObject.SetActive(TopAndBottomBarParameter.txtLoadY.interactable);
            CurCraneLoadZ.gameObject.SetActive(TopAndBottomBarParameter.txtLoadZ.interactable);

            // These calls run before the bottom bar floats are parsed below. FillCraneTables
            // therefore sets the crane radii from the txtLR texts first.
            UpdateActiveEditors();
            // UpdateCraneDropdown sets the dropdown to lstSelectedCraneIndex. If that raises
            // onValueChanged, OnCraneDropdownValueChanged sees an unchanged index and posts
            // nothing.
            UpdateCraneDropdown();
            // In the same way, the jib dropdown is set to lstJO.selectedIndex, the value its
            // change handler compares against, so refreshing it posts nothing.
            UpdateFixedOffsetEditors();
            UpdateLockLoadStatus();
            FillCraneTables();


            // Each server text is parsed with the current culture, and empty or unparsable text
            // becomes 0. For example, "12.5" gives 12.5 and "" gives 0.
            float result;
            CurCraneCenterPinXFloat = float.TryParse(TopAndBottomBarParameter.txtCPX.text, out result) ? result : 0.0f;
            CurCraneCenterPinYFloat = float.TryParse(TopAndBottomBarParameter.txtCPY.text, out result) ? result : 0.0f;
            CurCraneCenterPinZFloat = float.TryParse(TopAndBottomBarParameter.txtCPZ.text, out result) ? result : 0.0f;
            CurCraneCarrierAngleFloat = float.TryParse(TopAndBottomBarParameter.txtCA.text, out result) ? result : 0.0f;
            CurCraneSwingAngleFloat = float.TryParse(TopAndBottomBarParameter.txtSA.text, out result) ? result : 0.0f;
            CurCraneBoomAngleFloat = float.TryParse(TopAndBottomBarParameter.txtBA.text, out result) ? result : 0.0f;
            CurCraneJibOffsetFloat = float.TryParse(TopAndBottomBarParameter.txtJO.text, out result) ? result : 0.0f;
            CurCraneHookHeightFloat = float.TryParse(TopAndBottomBarParameter.txtHH.text, out result) ? result : 0.0f;
            CurCraneLoadXFloat = float.TryParse(TopAndBottomBarParameter.txtLoadX.text, out result) ? result : 0.0f;
            CurCraneLoadYFloat = float.TryParse(TopAndBottomBarParameter.txtLoadY.text, out result) ? result : 0.0f;
            CurCraneLoadZFloat = float.TryParse(TopAndBottomBarParameter.txtLoadZ.text, out result) ? result : 0.0f;

            // Warnings are applied after the tables are filled, so highlights and values come from
            // the same parameter.
            UpdateWarnings();

            // update the gbp results panel
            FillGBPCells();

            // Ends the crane-change guard. Once a server reply has been rendered with both flags
            // set, both are cleared, so the next user edit is posted normally.
            if (respondingToCraneChange && TopAndBottomBarParameter.responseToChangeCrane)
            {
                TopAndBottomBarParameter.responseToChangeCrane = false;
                respondingToCraneChange = false;
            }
        }

        /// <summary>
        /// Each of the nine CSS highlights follows its own server field. The single WarningText
        /// prefers customCapacityWarning and falls back to customCssWarning. For example, an empty
        /// capacity warning with css "Over radius" shows "Over radius". When both are null or
        /// empty, the text is blanked and hidden.
        /// </summary>
        private void UpdateWarnings()
        {

            if (null != CapacityCSS)
            {
                CapacityCSS.gameObject.SetActive(TopAndBottomBarParameter.txtCap1.cssClass == "Warning");
            }
            if (null != WeightCSS)
            {
                WeightCSS.gameObject.SetActive(TopAndBottomBarParameter.txtLW1.cssClass == "Warning");
            }
            if (null != RadiusCSS)
            {
                RadiusCSS.gameObject.SetActive(TopAndBottomBarParameter.txtLR1.cssClass == "Warning");
            }
            if (null != CapacityCSSCrane2)
            {
                CapacityCSSCrane2.gameObject.SetActive(TopAndBottomBarParameter.txtCap2.cssClass == "Warning");
            }
            if (null != WeightCSSCrane2)
            {
                WeightCSSCrane2.gameObject.SetActive(TopAndBottomBarParameter.txtLW2.cssClass == "Warning");
            }
            if (null != RadiusCSSCrane2)
            {
                RadiusCSSCrane2.gameObject.SetActive(TopAndBottomBarParameter.txtLR2.cssClass == "Warning");
            }
            if (null != CapacityCSSCrane3)
            {
                CapacityCSSCrane3.gameObject.SetActive(TopAndBottomBarParameter.txtCap3.cssClass == "Warning");
            }
            if (null != WeightCSSCrane3)
            {
                WeightCSSCrane3.gameObject.SetActive(TopAndBottomBarParameter.txtLW3.cssClass == "Warning");
            }
            if (null != RadiusCSSCrane3)
            {
                RadiusCSSCrane3.gameObject.SetActive(TopAndBottomBarParameter.txtLR3.cssClass == "Warning");
            }

            // The icon and the text read the same flag, so they always appear together.
            if (null != InsufficientCapacityIcon)
            {
                InsufficientCapacityIcon.SetActive(TopAndBottomBarParameter.showInsufficientCapacityWarning);
            }
            if (null != InsufficientCapacityText)
            {
                InsufficientCapacityText.SetActive(TopAndBottomBarParameter.showInsufficientCapacityWarning);
            }

            if (null!= WarningText)
            {
                string warningString = "";
                if (!string.IsNullOrEmpty(TopAndBottomBarParameter.customCapacityWarning))
                {
                    warningString = TopAndBottomBarParameter.customCapacityWarning;
                }
                else if (!string.IsNullOrEmpty(TopAndBottomBarParameter.customCssWarning))
                {
                    warningString = TopAndBottomBarParameter.customCssWarning;
                }

                WarningText.gameObject.SetActive(warningString != "");
                WarningText.text = warningString;
            }
        }
        /// <summary>
        /// Does nothing for a null or empty URL, or for one equal to the cached value, so repeated
        /// replies don't toggle the icons. An unrecognised URL is still cached but leaves all three
        /// icons as they were.
        /// </summary>
        public void UpdateLockLoadStatus()
        {
            if (!string.IsNullOrEmpty(TopAndBottomBarParameter.loadLockImageURL))
            {
                if (TopAndBottomBarParameter.loadLockImageURL != currentLockImage)
                {
                    currentLockImage = TopAndBottomBarParameter.loadLockImageURL;
                    if (currentLockImage == tiltUpImageURL)
                    {
                        TiltUpImage.SetActive(true);
                        UnlockedImage.SetActive(false);
                        LockedImage.SetActive(false);
                    }
                    else if (currentLockImage == lockedImageURL)
                    {
                        TiltUpImage.SetActive(false);
                        UnlockedImage.SetActive(false);
                        LockedImage.SetActive(true);
                    }
                    else if (currentLockImage == unlockedImageURL)
                    {
                        TiltUpImage.SetActive(false);
                        UnlockedImage.SetActive(true);
                        LockedImage.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// UpdateMenuParameters must run first. It copies the editor values and the crane-change
        /// flag into the parameter that the base then posts.
        /// </summary>
        public override void SendServerUpdates()
        {
            UpdateMenuParameters();
            base.SendServerUpdates();
        }
        /// <summary>
        /// Copies up to three crane rows from the parameter. Crane 1 is always written. Rows 2 and
        /// 3 have their containers toggled by their visibility flags and are written only while
        /// visible, so a hidden row keeps its last values.
        /// </summary>
        void FillCraneTables()
        {
            // The pattern removes one leading enumeration, so "2) Crane A" is shown as "Crane A".
            // The first digit must be 1 to 9, so a "0) " prefix is kept.
            string stripCrane1 = Regex.Replace(TopAndBottomBarParameter.litCrane1, @"^[1-9]\d*\) ", ""); // crane enumeration for when there are multiple slewing cranes
            CurCraneName.text = stripCrane1;
            CraneNameTooltip.Text = TopAndBottomBarParameter.craneLabel1;

            float tempNumber;
            // Only the radius is parsed: "35.2" gives 35.2 and unparsable text gives 0. Tip
            // height, capacity and load weight are copied as text unchanged.
            CurCraneRadiusFloat = float.TryParse(TopAndBottomBarParameter.txtLR1.text, out tempNumber) ? tempNumber : 0.0f;
            CurCraneTipHeight.text = TopAndBottomBarParameter.txtTH1.text;
            CurCraneCapacity.text = TopAndBottomBarParameter.txtCap1.text;
            CurCraneLoadWeight.text = TopAndBottomBarParameter.txtLW1.text;
            CapacityTooltip.Text = TopAndBottomBarParameter.txtCap1.myToolTip.text;
            // crane 2
            if (null != SecondaryCraneContainer)
            {
                SecondaryCraneContainer.SetActive(TopAndBottomBarParameter.craneRow2Visible);
            }

            if (TopAndBottomBarParameter.craneRow2Visible)
            {
                string stripCrane2 = Regex.Replace(TopAndBottomBarParameter.litCrane2, @"^[1-9]\d*\) ", ""); // crane enumeration for when there are multiple slewing cranes
                SecondaryCraneName.text = stripCrane2;
                SecondaryCraneRadiusFloat = float.TryParse(TopAndBottomBarParameter.txtLR2.text, out tempNumber) ? tempNumber : 0.0f;
                SecondaryCraneTipHeight.text = TopAndBottomBarParameter.txtTH2.text;
                SecondaryCraneCapacity.text = TopAndBottomBarParameter.txtCap2.text;
                SecondaryCraneLoadWeight.text = TopAndBottomBarParameter.txtLW2.text;
            }

            // crane3
            if (null != ThirdCraneContainer)
            {
                ThirdCraneContainer.SetActive(TopAndBottomBarParameter.craneRow3Visible);
            }

            if (TopAndBottomBarParameter.craneRow3Visible)
            {
                // Here the first digit must be 3 to 9, so "3) Crane C" becomes "Crane C" while a
                // "1) " or "2) " prefix is left in place.
                string stripCrane3 = Regex.Replace(TopAndBottomBarParameter.litCrane3, @"^[3-9]\d*\) ", ""); // crane enumeration for when there are multiple slewing cranes
                ThirdCraneName.text = stripCrane3;
                ThirdCraneRadiusFloat = float.TryParse(TopAndBottomBarParameter.txtLR3.text, out tempNumber) ? tempNumber : 0.0f;
                ThirdCraneTipHeight.text = TopAndBottomBarParameter.txtTH3.text;
                ThirdCraneCapacity.text = TopAndBottomBarParameter.txtCap3.text;
                ThirdCraneLoadWeight.text = TopAndBottomBarParameter.txtLW3.text;
            }
        }

        /// <summary>
        /// Writes the UI state back into the parameter. Most values use "0.##", so 3.14159 becomes
        /// "3.14" and 4 becomes "4". The radius uses plain ToString. The method ends by
        /// re-rendering the crane dropdown and the fixed offset editors from the parameter it has
        /// just updated.
        /// </summary>
        void UpdateMenuParameters()
        {
            // The post carries respondingToCraneChange, which is true from a crane switch until
            // the next UpdateMenu clears it.
            TopAndBottomBarParameter.responseToChangeCrane = respondingToCraneChange;

            TopAndBottomBarParameter.txtLR1.text = CurCraneRadiusFloat.ToString();
            TopAndBottomBarParameter.txtCPX.text = CurCraneCenterPinXFloat.ToString("0.##");
            TopAndBottomBarParameter.txtCPY.text = CurCraneCenterPinYFloat.ToString("0.##");
            TopAndBottomBarParameter.txtCPZ.text = CurCraneCenterPinZFloat.ToString("0.##");
            TopAndBottomBarParameter.txtCA.text = CurCraneCarrierAngleFloat.ToString("0.##");
            TopAndBottomBarParameter.txtSA.text = CurCraneSwingAngleFloat.ToString("0.##");

            // The list takes precedence. When lstBA is visible, txtBA gets the selected option
            // text. The float editor is used only when txtBA alone is visible. When neither is
            // visible, txtBA keeps the server's text.
            if (TopAndBottomBarParameter.lstBA.visible)
            {
                // selectedValue is the chosen option's text, not its index. It is also copied
                // into selectedText and txtBA.
                var boomDropdown = CurCraneFixedBoomAngle.GetComponentInChildren<TMP_Dropdown>();
                string selectedValue = boomDropdown.options[boomDropdown.value].text;
                // The index comes from the bound fixedBoomAngle field, while the text comes from
                // the dropdown's own current value, so the two are read from different places.
                TopAndBottomBarParameter.lstBA.selectedIndex = fixedBoomAngle;
                TopAndBottomBarParameter.lstBA.selectedValue = selectedValue;
                TopAndBottomBarParameter.lstBA.selectedText = selectedValue;
                TopAndBottomBarParameter.txtBA.text = selectedValue;
            }
            else if (TopAndBottomBarParameter.txtBA.visible)
            {
                TopAndBottomBarParameter.txtBA.text = CurCraneBoomAngleFloat.ToString("0.##");
            }
            
            // Uses the same precedence as the boom: the dropdown's current index and text go into
            // lstJO and txtJO. Otherwise the float editor is used when only txtJO is visible.
            if (TopAndBottomBarParameter.lstJO.visible)
            {
                // UI to param
                var dd = CurCraneFixedJibOffset.GetComponentInChildren<TMP_Dropdown>();
                var idx = dd.value;
                var text = dd.options[idx].text;

                // updates from dropdown        This is from the UI so we always update it
                    TopAndBottomBarParameter.lstJO.selectedIndex = idx;
                    TopAndBottomBarParameter.lstJO.selectedValue = text;
                    TopAndBottomBarParameter.lstJO.selectedText = text;
                    TopAndBottomBarParameter.txtJO.text = text; // server mirrors here
            }
            else if (TopAndBottomBarParameter.txtJO.visible)
            {
                TopAndBottomBarParameter.txtJO.text = CurCraneJibOffsetFloat.ToString("0.##");
            }
            // Hook height and the load coordinates are written on every post, whether or not their
            // editors are shown.
            TopAndBottomBarParameter.txtHH.text = CurCraneHookHeightFloat.ToString("0.##");
            TopAndBottomBarParameter.txtLoadX.text = CurCraneLoadXFloat.ToString("0.##");
            TopAndBottomBarParameter.txtLoadY.text = CurCraneLoadYFloat.ToString("0.##");
            TopAndBottomBarParameter.txtLoadZ.text = CurCraneLoadZFloat.ToString("0.##");

            // Each dropdown is set back to the index it already reports, so this re-render
            // triggers no further post from either change handler.
            UpdateCraneDropdown();
            UpdateFixedOffsetEditors();
        }
        /// <summary>
        /// The base uses this endpoint, together with the command name below, when posting this
        /// panel's parameter.
        /// </summary>
        public override string GetURI()
        {
            return URILibrary.TopAndBottomBarURI();
        }

        public override string GetCommandName()
        {
            return "TopAndBottomBarCommand";
        }

        /// <summary>
        /// Returns the stored instance itself, which UpdateMenuParameters has just filled during
        /// SendServerUpdates.
        /// </summary>
        public override AbstractParameter GetUpdatedParameter()
        {
            return TopAndBottomBarParameter;
        }

        public void AddCrane()
        {
            // any change i.e. a crane being added or removed should tell the engineering tab that changes are NOT saved,
            // UNLIKE changing slewing and stowed values.

            TopAndBottomBarParameter.addCrane = true;
            // removeCrane is always the opposite of addCrane, so a post never asks for both.
            TopAndBottomBarParameter.removeCrane = !TopAndBottomBarParameter.addCrane;
            SendServerUpdates();
            RequestServerUpdate();

            // The reload runs only when GlobalSettings.MenuData exists, and CraneConfiguration
            // must then be non-null.
            GlobalSettings.MenuData?.CraneConfiguration.LoadMenu();
        }

        /// <summary>
        /// The crane to remove is identified by the dropdown's current index, which is copied into
        /// lstSelectedCraneIndex before posting. Unlike AddCrane, this does not reload the crane
        /// configuration menu.
        /// </summary>
        public void RemoveCrane()
        {
            TopAndBottomBarParameter.addCrane = false;
            TopAndBottomBarParameter.removeCrane = !TopAndBottomBarParameter.addCrane;
            TopAndBottomBarParameter.lstSelectedCraneIndex = CraneDropdown.value;
            SendServerUpdates();
            RequestServerUpdate();
        }


        /// <summary>
        /// Shows the boom and jib editors that the server marks visible, then refreshes their
        /// labels and fixed-choice options. Each SetActive call is skipped when the state already
        /// matches.
        /// </summary>
        public void UpdateFixedOffsetEditors()
        {
            if (CurCraneBoomAngle.transform.parent.gameObject.activeSelf != TopAndBottomBarParameter.txtBA.visible)
            {
                CurCraneBoomAngle.transform.parent.gameObject.SetActive(TopAndBottomBarParameter.txtBA.visible);
            }
            if (CurCraneFixedBoomAngle.transform.parent.gameObject.activeSelf != TopAndBottomBarParameter.lstBA.visible)
            {
                CurCraneFixedBoomAngle.transform.parent.gameObject.SetActive(TopAndBottomBarParameter.lstBA.visible);
            }

            // Jib offsets are more complicated because they check 4 different items before starting to show, not 2 like boom
            if (!TopAndBottomBarParameter.txtJO.visible && !TopAndBottomBarParameter.lstJO.visible)
            {
                // If any container is out of step, every container is set to the target state. For
                // example, with three containers where only one is still active, all three are
                // hidden. An empty array does nothing.
                foreach (GameObject container in JibOffsetContainers)
                {
                    if (container.activeSelf != false)
                    {
                        foreach (GameObject container2 in JibOffsetContainers)
                        {
                            container2.SetActive(false);
                        }
                    }
                }
            }
            else
            {
                foreach (GameObject container in JibOffsetContainers)
                {
                    if (container.activeSelf != true)
                    {
                        foreach (GameObject container2 in JibOffsetContainers)
                        {
                            container2.SetActive(true);
                        }
                    }
                }
            }

            if (CurCraneJibOffset.transform.parent.gameObject.activeSelf != TopAndBottomBarParameter.txtJO.visible)
            {
                CurCraneJibOffset.transform.parent.gameObject.SetActive(TopAndBottomBarParameter.txtJO.visible);
            }
            if (CurCraneFixedJibOffset.transform.parent.gameObject.activeSelf != TopAndBottomBarParameter.lstJO.visible)
            {
                CurCraneFixedJibOffset.transform.parent.gameObject.SetActive(TopAndBottomBarParameter.lstJO.visible);
            }



            #region BoomEditor_Labels
            // deal with boom angle
            string boomAngleLabel = TopAndBottomBarParameter.litBA.text;
            // The boom label is written into the first child of the fixed boom editor's parent,
            // and only when non-empty, so an empty label keeps the previous text.
            if (!string.IsNullOrEmpty(boomAngleLabel))
            {
                CurCraneFixedBoomAngle.transform.parent.GetChild(0).GetComponentInChildren<TMP_Text>().text = boomAngleLabel;
            }

            if (TopAndBottomBarParameter.lstBA.visible)
            {
                // Boom options come from listValues and are passed to the DropDownEditor together
                // with the selected index. The jib options below come from listText instead.
                var options = TopAndBottomBarParameter.lstBA.listValues;
                CurCraneFixedBoomAngle.UpdateOptions(options);
                CurCraneFixedBoomAngle.LinkedSetInputField(TopAndBottomBarParameter.lstBA.selectedIndex);
            }
            #endregion

            #region JibOffsetEditor_Labels
            // deal with jib offset and jib offset label
            string jibOffsetLabel = TopAndBottomBarParameter.litJO.text;
            if (!string.IsNullOrEmpty(jibOffsetLabel))
            {
                CurCraneJibOffset.transform.parent.GetChild(0).GetComponentInChildren<TMP_Text>().text = jibOffsetLabel;
            }
            
            if (TopAndBottomBarParameter.lstJO.visible)
            {
                // The jib options are rebuilt from scratch on every call, and then the server's
                // selectedIndex is applied.
                List<string> options = new List<string>();
                foreach (string option in TopAndBottomBarParameter.lstJO.listText)
                {
                    options.Add(option);
                }
                CurCraneFixedJibOffset.ClearOptions();
                CurCraneFixedJibOffset.AddOptions(options);
                CurCraneFixedJibOffset.value = TopAndBottomBarParameter.lstJO.selectedIndex;
            }
            #endregion

        }

        /// <summary>
        /// Button visibility comes straight from the server flags. The crane list is rebuilt from
        /// lstCurCrane on every call, and then lstSelectedCraneIndex is selected.
        /// </summary>
        public void UpdateCraneDropdown()
        {
            if (null == AddCraneButton)
                return;

            // manipulate the add/delete buttons
            AddCraneButton.SetActive(TopAndBottomBarParameter.btnAddCraneVisible);
            RemoveCraneButton.SetActive(TopAndBottomBarParameter.btnRemoveCraneVisible);

            List<string> craneOptions = new List<string>();
            foreach (string option in TopAndBottomBarParameter.lstCurCrane)
            {
                craneOptions.Add(option);
            }

            CraneDropdown.ClearOptions();
            CraneDropdown.AddOptions(craneOptions);
            CraneDropdown.value = TopAndBottomBarParameter.lstSelectedCraneIndex;
        }

        // response from changing the selected crane
        private void OnFixedJibOffsetDropdownValueChanged(int newValue)
        {
            // Only an index that differs from lstJO.selectedIndex marks jibOffsetChanged and
            // posts. lstFixedJOIndex is set as well, so both index fields follow the new choice.
            // Resetting m_updatedSinceLastPost afterwards lets the next CheckMenuState raise its
            // event again.
            if (newValue != TopAndBottomBarParameter.lstJO.selectedIndex)
            {
                TopAndBottomBarParameter._SomethingChanged = TopAndBottomBarParameter.jibOffsetChanged = true;
                TopAndBottomBarParameter.lstFixedJOIndex = TopAndBottomBarParameter.lstJO.selectedIndex = newValue;
                m_postUpdateForChange = true;
            }

            if (m_postUpdateForChange)
            {
                m_postUpdateForChange = false;
                SendServerUpdates();
                m_updatedSinceLastPost = false;
            }
        }
        private void OnCraneDropdownValueChanged(int newValue)
        {
            // A real crane change marks newCraneSelected, posts, and arms the crane-change guard.
            // Reselecting the current index does nothing. Because SendServerUpdates calls
            // UpdateMenuParameters, the post also carries the editors' current values.
            if (newValue != TopAndBottomBarParameter.lstSelectedCraneIndex)
            {
                m_postUpdateForChange = true;
                TopAndBottomBarParameter.lstSelectedCraneIndex = newValue;
                TopAndBottomBarParameter._SomethingChanged = TopAndBottomBarParameter.newCraneSelected = true;

                // all changes here are from the server, no reason to send updates back - this is done instead of disabling fields based on visibility
                respondingToCraneChange = TopAndBottomBarParameter.responseToChangeCrane = true;
            }

            if (m_postUpdateForChange)
            {
                m_postUpdateForChange = false;
                SendServerUpdates();
                m_updatedSinceLastPost = false;
            }
        }

#region CraneModelFunctions
        // process Crawler Load
        private void ProcessPanelCrawlerLoad(TopAndBottomBarParameter.Controls_CraneLoadsModel cLoad)
        {
            // Fills the crawler cell from crane 1's loads. The chart URL comes from the server,
            // and the heel, bearing length and toe texts are updated only when that URL is
            // non-empty.
            if (null == cLoad)
                return;

            if (cLoad.panelCrawlerLoadVisible == true)
            {
                string imageURL = cLoad.panelCrawlerLoadBackImageUrl;
                if (!string.IsNullOrEmpty(imageURL))
                {
                    GetResultsImage(imageURL, crawlerLoadImage1); // this is a heel load chart
                    crawlerLoadImage1.GetComponent<Image>().preserveAspect = true;
                    // update values on the gbp page
                    crawlerHeelValue1.text = cLoad.btnCrawlerHeelLoadText;
                    crawlerLengthValue1.text = cLoad.litCrawlerBearingLengthText;
                    crawlerToeValue1.text = cLoad.btnCrawlerToeLoadText;
                }
            }
        }

        //process Outrigger Load
        private void ProcessPanelOutriggerLoad(TopAndBottomBarParameter.Controls_CraneLoadsModel cLoad)
        {
            // The outrigger cell always uses the fixed image path, so only its load text depends
            // on the server data.
            if (null == cLoad)
                return;

            if (cLoad.panelOutriggerLoadVisible == true)
            {
                string imageURL = panelOutriggerLoadVisibleImageURL;
                if (!string.IsNullOrEmpty(imageURL))
                {
                    GetResultsImage(imageURL, outriggerLoadImage1);
                    outriggerLoadImage1.GetComponent<Image>().preserveAspect = true; // overkill I think
                    outriggerLoadValue1.text = cLoad.btnOutriggerLoadText;
                }
            }
        }

        //process mat pressure
        private void ProcessPanelMatPressure(TopAndBottomBarParameter.Controls_CraneLoadsModel cLoad)
        {
            // Like the outrigger cell, the mat pressure cell uses a fixed image path, and only its
            // pressure text comes from the server.
            if (null == cLoad)
                return;

            if (cLoad.panelMatPressureVisible == true)
            {
                string imageURL = panelMatPressureVisibleImageURL;
                if (!string.IsNullOrEmpty(imageURL))
                {
                    GetResultsImage(imageURL, matPressureImage1);
                    matPressureImage1.GetComponent<Image>().preserveAspect = true;
                    matPressureValue1.text = cLoad.btnMatPressureText;

                }
            }
        }

        // update all of the gbp information
        private void FillGBPCells()
        {
            // hide all panels off the bat and then reevaluate everything with the new (more live) data
            panelCrawlerLoad.SetActive(false);
            panelOutriggerLoad.SetActive(false);
            panelMatPressure.SetActive(false);

            // Only crane 1's loads are read here. When craneLoads1 is null, all three cells stay
            // hidden. Each visible flag both shows its cell and triggers its fill, so several
            // cells can be visible at once.
            TopAndBottomBarParameter.Controls_CraneLoadsModel cLoad = TopAndBottomBarParameter.craneLoads1;
            if (null == cLoad)
                return;

            bool initiateCrawlerLoad = cLoad.panelCrawlerLoadVisible;
            bool initiateOutriggerLoad = cLoad.panelOutriggerLoadVisible;
            bool initiateMatPressure = cLoad.panelMatPressureVisible;

            if (initiateCrawlerLoad)
            {
                panelCrawlerLoad.SetActive(true);
                ProcessPanelCrawlerLoad(cLoad);
            }
            if (initiateOutriggerLoad)
            {
                panelOutriggerLoad.SetActive(true);
                ProcessPanelOutriggerLoad(cLoad);
            }
            if (initiateMatPressure)
            {
                panelMatPressure.SetActive(true);
                ProcessPanelMatPressure(cLoad);
            }
        }
        #endregion


        /// <summary>
        /// Builds the full address with URILibrary.GBPResultsImage and passes it to
        /// WebCallsUtil.AddTexture. The target is identified by its GameObject name rather than by
        /// the object itself.
        /// </summary>
        private void GetResultsImage(string imageURL, GameObject imageObject)
        {
            string webCallURL = URILibrary.GBPResultsImage(imageURL);
            WebCallsUtil.AddTexture(imageObject.name, webCallURL);
        }

        // Functions that deal with shutting off or reenabling inputs wiwhen crane contextual panel is being changed
        private void SetCraneRadius()
        {
            // Every Set handler starts with this guard, so end-edit events fired while a crane
            // switch is rendered never post. After the guard, each handler marks its field changed
            // and posts. The radius, centre pin, angle and boom handlers then also request fresh
            // state.
            if (TopAndBottomBarParameter.responseToChangeCrane)
                return;

            TopAndBottomBarParameter._SomethingChanged = TopAndBottomBarParameter.liftRadiusChanged = true;
            SendServerUpdates();
            RequestServerUpdate();
        }

        private void SetCraneCenterPinX()
        {
            if (TopAndBottomBarParameter.responseToChangeCrane)
                return;

            TopAndBottomBarParameter._SomethingChanged = TopAndBottomBarParameter.centerPinXChanged = true;
            SendServerUpdates();
            RequestServerUpdate();
        }
        private void SetCraneCenterPinY()
        {
            if (TopAndBottomBarParameter.responseToChangeCrane)
                return;

            TopAndBottomBarParameter._SomethingChanged = TopAndBottomBarParameter.centerPinYChanged = true;
            SendServerUpdates();
            RequestServerUpdate();
        }
        private void SetCraneCenterPinZ()
        {
            if (TopAndBottomBarParameter.responseToChangeCrane)
                return;

            TopAndBottomBarParameter._SomethingChanged = TopAndBottomBarParameter.centerPinZChanged = true;
            SendServerUpdates();
            RequestServerUpdate();
        }

        private void SetCraneCarrierAngle()
        {
            if (TopAndBottomBarParameter.responseToChangeCrane)
                return;

            TopAndBottomBarParameter._SomethingChanged = TopAndBottomBarParameter.carrierAngleChanged = true;
            SendServerUpdates();
            RequestServerUpdate();
        }

        private void SetCraneSwingAngle()
        {
            if (TopAndBottomBarParameter.responseToChangeCrane)
                return;

            TopAndBottomBarParameter._SomethingChanged = TopAndBottomBarParameter.swingAngleChanged = true;
            SendServerUpdates();
            RequestServerUpdate();
        }

        private void SetCraneBoomAngle()
        {
            if (TopAndBottomBarParameter.responseToChangeCrane)
                return;

            TopAndBottomBarParameter._SomethingChanged = TopAndBottomBarParameter.boomAngleChanged = true;
            SendServerUpdates();
            RequestServerUpdate();
        }
        private void SetCraneFixedBoomAngle()
        {
            if (TopAndBottomBarParameter.responseToChangeCrane)
                return;
            TopAndBottomBarParameter._SomethingChanged = TopAndBottomBarParameter.boomAngleChanged = true;
            SendServerUpdates();
            RequestServerUpdate();
        }
        private void SetCraneFixedJibOffset()
        {
            if (TopAndBottomBarParameter.responseToChangeCrane)
                return;

            bool UpdatedFromServer = TopAndBottomBarParameter.setFromServer;

            TopAndBottomBarParameter._SomethingChanged = TopAndBottomBarParameter.jibOffsetChanged = true;
            SendServerUpdates();
        }
        /// <summary>
        /// Like the jib and load handlers, this one posts without a follow-up RequestServerUpdate.
        /// </summary>
        private void SetCraneHookHeight()
        {
            if (TopAndBottomBarParameter.responseToChangeCrane)
                return;

            TopAndBottomBarParameter._SomethingChanged = TopAndBottomBarParameter.hookHeightChanged = true;
            SendServerUpdates();
        }
        private void SetCraneLoadX()
        {
            if (TopAndBottomBarParameter.responseToChangeCrane)
                return;

            TopAndBottomBarParameter._SomethingChanged = TopAndBottomBarParameter.loadXChanged = true;
            SendServerUpdates();
        }
        private void SetCraneLoadY()
        {
            if (TopAndBottomBarParameter.responseToChangeCrane)
                return;

            TopAndBottomBarParameter._SomethingChanged = TopAndBottomBarParameter.loadYChanged = true;
            SendServerUpdates();
        }
        private void SetCraneLoadZ()
        {
            if (TopAndBottomBarParameter.responseToChangeCrane)
                return;

            TopAndBottomBarParameter._SomethingChanged = TopAndBottomBarParameter.loadZChanged = true;
            SendServerUpdates();
        }
        private void SetJibOffset()
        {
            // To prevent circular loop where this post triggers a response which triggers this post, which triggers..
            // Don't repost to the server when this value was edited in response to loadOffsetValueLockedVisible or lstSelectedOffset index being changed

            if (TopAndBottomBarParameter.responseToChangeCrane || updatingFromServer)
                return;

            TopAndBottomBarParameter._SomethingChanged = TopAndBottomBarParameter.jibOffsetChanged = true;
            SendServerUpdates();
        }

        /// <summary>
        /// While tiltUpLoad is true, a click still posts and requests an update, but neither
        /// lockLoadChanged nor updateAndSave is set, so the post carries no lock request.
        /// </summary>
        public void OnLoadLockClicked()
        {
            if (!TopAndBottomBarParameter.tiltUpLoad)
            {
                TopAndBottomBarParameter.lockLoadChanged = true;
                TopAndBottomBarParameter.updateAndSave = true;
            }

            SendServerUpdates();
            RequestServerUpdate();
        }

    }
}
