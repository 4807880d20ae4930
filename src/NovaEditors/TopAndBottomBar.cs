/*
 * Drives a Unity panel that shows up to three cranes in a top bar and the selected crane's
 * position, angle, hook and load inputs in a bottom bar, and keeps them in step with a server-held
 * TopAndBottomBarParameter. A user edit reaches a handler that sets a change flag on the shared
 * parameter, copies every editor value back into it, posts it through CommLineOut and then asks
 * the server for fresh data. The reply comes through TopAndBottomBarCommand.SettingsChanged into
 * UpdateMenu. UpdateMenu replaces the parameter, clears the per-field flags and rewrites
 * visibility, values, warnings, the lock icon and crane 1's GBP result panels. A crane switch sets
 * a paired local and parameter flag that makes the field handlers return early until UpdateMenu
 * has applied the new crane's data. Listeners and event subscriptions exist only between OnEnable
 * and OnDisable.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TalraRix;
using NovaSamples.UIControls;
using TMPro;
using UnityEngine;
using System;

namespace NovaEditors
{
    /// <summary>
    /// Every serialized editor reference must be assigned, because OnEnable subscribes to them and
    /// ClearPanel and UpdateMenu dereference them without null checks.
    /// </summary>
    public class TopAndBottomBar : MonoBehaviour
    {
        /// <summary>
        /// Last loadLockImageURL applied to LoadLockedImage. UpdateLockLoadStatus compares against
        /// it so the sprite is only swapped when a different non-empty URL arrives.
        /// </summary>
        private string currentLockImage = "";
        [SerializeField]
        private Nova.UIBlock2D LoadLockedImage;
        [SerializeField]
        private Sprite LockedSprite;

        [SerializeField]
        private Sprite UnlockedSprite;

        [SerializeField]
        private Sprite TiltUpSprite;

        [Header("Add and Delete Crane Buttons")]
        [SerializeField]
        private Button AddCraneButton;
        [SerializeField]
        private Button RemoveCraneButton;
        /// <summary>
        /// Lists lstCurCrane, and its index is the selected crane. OnCraneDropdownValueChanged
        /// compares that index with lstSelectedCraneIndex to tell a real switch from an event
        /// carrying the index already stored.
        /// </summary>
        public DropDownEditor CraneDropdown;
        [Space(10)]

        private TopAndBottomBarParameter _topAndBottomBarParameter;
        /// <summary>
        /// Shared state for every handler and refresh here. It must be assigned, by UpdateMenu or a
        /// caller, before any listener fires, since each handler reads it without a null check.
        /// </summary>
        public TopAndBottomBarParameter TopAndBottomBarParameter
        {
            get { return _topAndBottomBarParameter; }
            set { _topAndBottomBarParameter = value; }
        }

        [Space(10)]
        [Header("Warning Section")]
        [SerializeField]
        private StringEditor WarningText;
        [SerializeField]
        private GameObject warningBox1;
        [SerializeField]
        private GameObject warningBox2;
        [SerializeField]
        private GameObject warningBox3;

        [Space(10)]
        [Header("Crane Dropdown and Top Bar")]
        [SerializeField]
        private StringEditor CraneName1;
        [SerializeField]
        private NumberEditor CraneRadius1;
        [SerializeField]
        private StringEditor CraneTipHeight1;
        [SerializeField]
        private StringEditor CraneCapacity1;
        [SerializeField]
        private StringEditor CraneLoadWeight1;

        [Header("MultiLift: Secondary Crane")]
        [SerializeField]
        private GameObject CraneContainer2;
        [SerializeField]
        private StringEditor CraneName2;
        [SerializeField]
        private NumberEditor CraneRadius2;
        [SerializeField]
        private StringEditor CraneTipHeight2;
        [SerializeField]
        private StringEditor CraneCapacity2;
        [SerializeField]
        private StringEditor CraneLoadWeight2;

        [Header("MultiLift: Third Crane")]
        [SerializeField]
        private GameObject CraneContainer3;
        [SerializeField]
        private StringEditor CraneName3;
        [SerializeField]
        private NumberEditor CraneRadius3;
        [SerializeField]
        private StringEditor CraneTipHeight3;
        [SerializeField]
        private StringEditor CraneCapacity3;
        [SerializeField]
        private StringEditor CraneLoadWeight3;

        [Space(10)]
        [Header("Bottom Bar Input Fields")]
        [SerializeField]
        private NumberEditor CurCraneCenterPinX;
        [SerializeField]
        private NumberEditor CurCraneCenterPinY;
        [SerializeField]
        private NumberEditor CurCraneCenterPinZ;
        [SerializeField]
        private NumberEditor CurCraneCarrierAngle;
        [SerializeField]
        private NumberEditor CurCraneSwingAngle;
        [SerializeField]
        private NumberEditor CurCraneBoomAngle;
        /// <summary>
        /// Dropdown shown instead of CurCraneBoomAngle when lstBA.visible; its options come from
        /// lstBA.listValues.
        /// </summary>
        [SerializeField]
        private DropDownEditor CurCraneFixedBoomAngle;
        /// <summary>
        /// Index last picked in CurCraneFixedBoomAngle. SetCraneFixedBoomAngle stores it before its
        /// early-return check, so a pick made during a crane switch is still kept.
        /// UpdateMenuParameters writes it into lstBA.selectedIndex.
        /// </summary>
        private int fixedBoomAngle;
        [SerializeField]
        private NumberEditor CurCraneJibOffset;
        /// <summary>
        /// Dropdown alternative to CurCraneJibOffset, filled from lstJO.listText. Its changes go
        /// through OnFixedJibOffsetDropdownValueChanged, which posts only when the index differs
        /// from lstJO.selectedIndex.
        /// </summary>
        [SerializeField]
        private DropDownEditor CurCraneFixedJibOffset;
        [SerializeField]
        private NumberEditor CurCraneHookHeight;
        [SerializeField]
        private NumberEditor CurCraneLoadX;
        [SerializeField]
        private NumberEditor CurCraneLoadY;
        [SerializeField]
        private NumberEditor CurCraneLoadZ;

        [SerializeField]
        private Button LoadLockButton;
        [SerializeField]
        private GameObject[] JibOffsetContainers;


        [Header("GBP Results")]
        [Space(10)]
        [Header("Crane 1")]
        [SerializeField]
        private GameObject loadPressureContainer1;

        [Header("Panel Crawler Load")]
        [SerializeField]
        private GameObject crawlerLoadImage1; // Panel-Crawler_Load_Back Image
        [SerializeField]
        private NumberEditor crawlerHeelValue1;
        [SerializeField]
        private NumberEditor crawlerLengthValue1;
        [SerializeField]
        private NumberEditor crawlerToeValue1;

        [Header("Panel Outrigger Load")]
        [SerializeField]
        private GameObject panelOutriggerLoad1;
        [SerializeField]
        private GameObject outriggerLoadImage1; // Outrigger_Load_Back Image
        [SerializeField]
        private NumberEditor outriggerLoadValue1;

        [Header("Panel Mat Pressure")]
        [SerializeField]
        private GameObject panelMatPressure1;
        [SerializeField]
        private GameObject matPressureImage1; // Panel-Mat_Load_Back Image
        [SerializeField]
        private NumberEditor matPressureValue1;

        [Space(10)]
        [Header("Crane 2")]
        [SerializeField]
        private GameObject loadPressureContainer2;

        [Header("Panel Crawler Load")]
        [SerializeField]
        private GameObject crawlerLoadImage2; // Panel-Crawler_Load_Back Image
        [SerializeField]
        private NumberEditor crawlerHeelValue2;
        [SerializeField]
        private NumberEditor crawlerLengthValue2;
        [SerializeField]
        private NumberEditor crawlerToeValue2;

        [Header("Panel Outrigger Load")]
        [SerializeField]
        private GameObject panelOutriggerLoad2;
        [SerializeField]
        private GameObject outriggerLoadImage2; // Outrigger_Load_Back Image
        [SerializeField]
        private NumberEditor outriggerLoadValue2;

        [Header("Panel Mat Pressure")]
        [SerializeField]
        private GameObject panelMatPressure2;
        [SerializeField]
        private GameObject matPressureImage2; // Panel-Mat_Load_Back Image
        [SerializeField]
        private NumberEditor matPressureValue2;

        [Space(10)]
        [Header("Crane 3")]
        [SerializeField]
        private GameObject loadPressureContainer3;

        [Header("Panel Crawler Load")]
        [SerializeField]
        private GameObject crawlerLoadImage3; // Panel-Crawler_Load_Back Image
        [SerializeField]
        private NumberEditor crawlerHeelValue3;
        [SerializeField]
        private NumberEditor crawlerLengthValue3;
        [SerializeField]
        private NumberEditor crawlerToeValue3;

        [Header("Panel Outrigger Load")]
        [SerializeField]
        private GameObject panelOutriggerLoad3;
        [SerializeField]
        private GameObject outriggerLoadImage3; // Outrigger_Load_Back Image
        [SerializeField]
        private NumberEditor outriggerLoadValue3;

        [Header("Panel Mat Pressure")]
        [SerializeField]
        private GameObject panelMatPressure3;
        [SerializeField]
        private GameObject matPressureImage3; // Panel-Mat_Load_Back Image
        [SerializeField]
        private NumberEditor matPressureValue3;

        /// <summary>
        /// Relative image paths that GetResultsImage passes through URILibrary.GBPResultsImage to
        /// build the request URL.
        /// </summary>
        private const string panelOutriggerLoadVisibleImageURL = "/Images/GBP/OutriggerLoads2.png";
        private const string panelMatPressureVisibleImageURL = "/Images/GBP/MatPressure.png.png";
        /// <summary>
        /// The server's loadLockImageURL is compared against these three paths exactly. Any other
        /// value is cached but leaves the sprite unchanged.
        /// </summary>
        private const string tiltUpImageURL = "/Images/Icons/TiltUp.png";
        private const string lockedImageURL = "/Images/Icons/Locked_red.png";
        private const string unlockedImageURL = "/Images/Icons/Unlocked.png";
        /// <summary>
        /// Set by CheckMenuState and cleared after each dropdown-driven post, so CheckMenuState
        /// notifies subscribers at most once per post. It is also exposed through
        /// UpdatedSinceLastPost.
        /// </summary>
        private bool m_updatedSinceLastPost;
        /// <summary>
        /// Set only when a dropdown handler sees a new index. It gates the post and is reset before
        /// the post, so an event with the current index sends nothing.
        /// </summary>
        private bool m_postUpdateForChange;
        /// <summary>
        /// SetJibOffset checks this alongside responseToChangeCrane and skips posting when it is
        /// set.
        /// </summary>
        private bool updatingFromServer;
        /// <summary>
        /// Local copy of the crane-switch flag, set together with responseToChangeCrane in
        /// OnCraneDropdownValueChanged. UpdateMenuParameters copies it into outgoing parameters.
        /// UpdateMenu restores it if a fresh parameter arrives without it and clears it once the
        /// new crane is applied.
        /// </summary>
        private bool respondingToCraneChange;

        /// <summary>
        /// Raised by CheckMenuState. Because the event is static, subscribers hear it from every
        /// instance of this panel.
        /// </summary>
        public static event Action NetworkPanelManagerUpdate;

        /// <summary>
        /// Runs on LiftPlanLoaded and does not consult the sub-app argument. Clearing first blanks
        /// the previous plan's values before the request for the new plan's data goes out.
        /// </summary>
        private void Init(SubApps subApp)
        {
            ClearPanel();
            RequestServerUpdate();
        }

        /// <summary>
        /// OnDisable mirrors each subscription made here. Every enable adds one delegate per event,
        /// so an unmatched subscription would make its handler run once more after each re-enable.
        /// </summary>
        private void OnEnable()
        {
            AddListeners();
            LiftPlanManager.LiftPlanLoaded += Init;
            TopAndBottomBarCommand.SettingsChanged += UpdateMenu;
        }

        private void OnDisable()
        {
            RemoveListeners();
            LiftPlanManager.LiftPlanLoaded -= Init;
            TopAndBottomBarCommand.SettingsChanged -= UpdateMenu;
        }

        /// <summary>
        /// Binds each editable control to its handler. The two dropdown handlers compare indices
        /// before posting, while the number editors post on every change event.
        /// </summary>
        private void AddListeners()
        {
            CraneDropdown.ValueChanged += OnCraneDropdownValueChanged;
            CraneRadius1.ValueChanged += SetCraneRadius;
            CurCraneCenterPinX.ValueChanged += SetCraneCenterPinX;
            CurCraneCenterPinY.ValueChanged += SetCraneCenterPinY;
            CurCraneCenterPinZ.ValueChanged += SetCraneCenterPinZ;
            CurCraneCarrierAngle.ValueChanged += SetCraneCarrierAngle;
            CurCraneSwingAngle.ValueChanged += SetCraneSwingAngle;
            CurCraneBoomAngle.ValueChanged += SetCraneBoomAngle;
            CurCraneFixedBoomAngle.ValueChanged += SetCraneFixedBoomAngle;
            CurCraneJibOffset.ValueChanged += SetJibOffset;
            CurCraneFixedJibOffset.ValueChanged += OnFixedJibOffsetDropdownValueChanged;
            CurCraneHookHeight.ValueChanged += SetCraneHookHeight;
            CurCraneLoadX.ValueChanged += SetCraneLoadX;
            CurCraneLoadY.ValueChanged += SetCraneLoadY;
            CurCraneLoadZ.ValueChanged += SetCraneLoadZ;
            LoadLockButton.OnClicked.AddListener(OnLoadLockClicked);

            AddCraneButton.OnClicked.AddListener(AddCrane);
            RemoveCraneButton.OnClicked.AddListener(RemoveCrane);
        }

        /// <summary>
        /// Must mirror AddListeners one for one, because removing a delegate needs the same method
        /// group that was added.
        /// </summary>
        private void RemoveListeners()
        {
            CraneDropdown.ValueChanged -= OnCraneDropdownValueChanged;
            CraneRadius1.ValueChanged -= SetCraneRadius;
            CurCraneCenterPinX.ValueChanged -= SetCraneCenterPinX;
            CurCraneCenterPinY.ValueChanged -= SetCraneCenterPinY;
            CurCraneCenterPinZ.ValueChanged -= SetCraneCenterPinZ;
            CurCraneCarrierAngle.ValueChanged -= SetCraneCarrierAngle;
            CurCraneSwingAngle.ValueChanged -= SetCraneSwingAngle;
            CurCraneBoomAngle.ValueChanged -= SetCraneBoomAngle;
            CurCraneFixedBoomAngle.ValueChanged -= SetCraneFixedBoomAngle;
            CurCraneJibOffset.ValueChanged -= SetJibOffset;
            CurCraneFixedJibOffset.ValueChanged -= OnFixedJibOffsetDropdownValueChanged;
            CurCraneHookHeight.ValueChanged -= SetCraneHookHeight;
            CurCraneLoadX.ValueChanged -= SetCraneLoadX;
            CurCraneLoadY.ValueChanged -= SetCraneLoadY;
            CurCraneLoadZ.ValueChanged -= SetCraneLoadZ;
            LoadLockButton.OnClicked.RemoveListener(OnLoadLockClicked);

            AddCraneButton.OnClicked.RemoveListener(AddCrane);
            RemoveCraneButton.OnClicked.RemoveListener(RemoveCrane);
        }

        /// <summary>
        /// Resets crane 1's row and every bottom-bar editor to zero or empty, and turns off all
        /// warning highlights, the warning text and the three warning boxes. Crane 2 and 3 values
        /// are not reset here; only their highlights are.
        /// </summary>
        public void ClearPanel()
        {
            CraneName1.SetValue("", false);
            CraneRadius1.SetValue(0, false);
            CraneTipHeight1.SetValue("0", false);
            CraneCapacity1.SetValue("0", false);
            CraneLoadWeight1.SetValue("0", false);

            CurCraneCenterPinX.SetValue(0, false);
            CurCraneCenterPinY.SetValue(0, false);
            CurCraneCenterPinZ.SetValue(0, false);
            CurCraneCarrierAngle.SetValue(0, false);
            CurCraneSwingAngle.SetValue(0, false);
            CurCraneBoomAngle.SetValue(0, false);
            CurCraneJibOffset.SetValue(0, false);
            CurCraneHookHeight.SetValue(0, false);
            CurCraneLoadX.SetValue(0, false);
            CurCraneLoadY.SetValue(0, false);
            CurCraneLoadZ.SetValue(0, false);
            // BodyEnabled doubles as the warning highlight: UpdateWarnings turns it on for cells
            // whose cssClass is Warning.
            CraneCapacity1.GetComponent<Nova.UIBlock2D>().BodyEnabled = false;
            CraneLoadWeight1.GetComponent<Nova.UIBlock2D>().BodyEnabled = false;
            CraneRadius1.GetComponent<Nova.UIBlock2D>().BodyEnabled = false;

            CraneCapacity2.GetComponent<Nova.UIBlock2D>().BodyEnabled = false;
            CraneLoadWeight2.GetComponent<Nova.UIBlock2D>().BodyEnabled = false;
            CraneRadius2.GetComponent<Nova.UIBlock2D>().BodyEnabled = false;

            CraneCapacity3.GetComponent<Nova.UIBlock2D>().BodyEnabled = false;
            CraneLoadWeight3.GetComponent<Nova.UIBlock2D>().BodyEnabled = false;
            CraneRadius3.GetComponent<Nova.UIBlock2D>().BodyEnabled = false;

            WarningText.gameObject.SetActive(false);
            WarningText.SetValue("", false);
            warningBox1.SetActive(false);
            warningBox2.SetActive(false);
            warningBox3.SetActive(false);
        }

        /// <summary>
        /// Pattern shared by the field handlers. Ignore events while a crane switch is pending, so
        /// values written while the new crane is applied are not posted back as edits. Otherwise
        /// flag the field and _SomethingChanged, post the whole parameter, then request fresh data
        /// for UpdateMenu.
        /// </summary>
        private void SetCraneRadius()
        {
            if (TopAndBottomBarParameter.responseToChangeCrane)
                return;
            // The chained assignment sets both flags to true in one statement.
            TopAndBottomBarParameter._SomethingChanged = TopAndBottomBarParameter.liftRadiusChanged = true;
            // Post, then request, in that order, so the refresh is asked for only after the edit
            // has been sent.
            SendServerUpdates();
            RequestServerUpdate();
        }

        private void SetCraneCenterPinX()
        {
            if (TopAndBottomBarParameter.responseToChangeCrane)
                return;
            // UpdateMenu resets centerPinXChanged and the other bottom-bar flags once a reply is
            // applied, so each flag marks only the edit in flight.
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

        /// <summary>
        /// Shares boomAngleChanged with the numeric boom editor. UpdateMenuParameters picks which
        /// source fills txtBA from lstBA.visible.
        /// </summary>
        private void SetCraneFixedBoomAngle()
        {
            // Item1 is the selected index; UpdateMenuParameters reads the dropdown text (Item2)
            // later.
            fixedBoomAngle = CurCraneFixedBoomAngle.GetValue().Item1;
            if (TopAndBottomBarParameter.responseToChangeCrane)
                return;
            TopAndBottomBarParameter._SomethingChanged = TopAndBottomBarParameter.boomAngleChanged = true;
            SendServerUpdates();
            RequestServerUpdate();
        }

        /// <summary>
        /// Flags jibOffsetChanged like SetJibOffset, but without the updatingFromServer check.
        /// </summary>
        private void SetCraneFixedJibOffset()
        {
            if (TopAndBottomBarParameter.responseToChangeCrane)
                return;
            bool setFromServer = TopAndBottomBarParameter.setFromServer;   // save so we know if set from Server or UI Response
            TopAndBottomBarParameter._SomethingChanged = TopAndBottomBarParameter.jibOffsetChanged = true;
            SendServerUpdates();
            RequestServerUpdate();
        }

        private void SetCraneHookHeight()
        {
            if (TopAndBottomBarParameter.responseToChangeCrane)
                return;
            TopAndBottomBarParameter._SomethingChanged = TopAndBottomBarParameter.hookHeightChanged = true;
            SendServerUpdates();
            RequestServerUpdate();
        }

        private void SetCraneLoadX()
        {
            if (TopAndBottomBarParameter.responseToChangeCrane)
                return;
            TopAndBottomBarParameter._SomethingChanged = TopAndBottomBarParameter.loadXChanged = true;
            SendServerUpdates();
            RequestServerUpdate();
        }

        private void SetCraneLoadY()
        {
            if (TopAndBottomBarParameter.responseToChangeCrane)
                return;
            TopAndBottomBarParameter._SomethingChanged = TopAndBottomBarParameter.loadYChanged = true;
            SendServerUpdates();
            RequestServerUpdate();
        }

        private void SetCraneLoadZ()
        {
            if (TopAndBottomBarParameter.responseToChangeCrane)
                return;
            TopAndBottomBarParameter._SomethingChanged = TopAndBottomBarParameter.loadZChanged = true;
            SendServerUpdates();
            RequestServerUpdate();
        }

        /// <summary>
        /// Unlike the other field handlers, it also stays silent while updatingFromServer is set.
        /// </summary>
        private void SetJibOffset()
        {
            if (TopAndBottomBarParameter.responseToChangeCrane || updatingFromServer)
                return;
            TopAndBottomBarParameter._SomethingChanged = TopAndBottomBarParameter.jibOffsetChanged = true;
            SendServerUpdates();
            RequestServerUpdate();
        }

        /// <summary>
        /// Posts only for a real change; an event whose index already equals lstJO.selectedIndex
        /// sends nothing. Example: the list is at index 1 and the user picks 2, so
        /// lstJO.selectedIndex and lstFixedJOIndex become 2 and a post goes out. A later event with
        /// index 2 finds 2 == 2 and returns.
        /// </summary>
        private void OnFixedJibOffsetDropdownValueChanged()
        {
            int jibOffsetIndex = CurCraneFixedJibOffset.GetValue().Item1;
            if (jibOffsetIndex != TopAndBottomBarParameter.lstJO.selectedIndex)
            {
                TopAndBottomBarParameter._SomethingChanged = TopAndBottomBarParameter.jibOffsetChanged = true;
                // Both index fields are updated before posting, so the parameter that is sent
                // carries the new choice.
                TopAndBottomBarParameter.lstFixedJOIndex = TopAndBottomBarParameter.lstJO.selectedIndex = jibOffsetIndex;
                m_postUpdateForChange = true;
            }
            if (!m_postUpdateForChange)
                return;
            m_postUpdateForChange = false;
            SendServerUpdates();
            RequestServerUpdate();
            // Clearing this re-arms CheckMenuState for the next cycle.
            m_updatedSinceLastPost = false;
        }

        /// <summary>
        /// Handles a crane switch. It records the new index, flags newCraneSelected and raises the
        /// crane-change flags locally and on the parameter, so the field handlers ignore values
        /// written while the new crane loads. Example: the dropdown moves from 0 to 1,
        /// lstSelectedCraneIndex becomes 1, and a post and request follow; another event with index
        /// 1 sends nothing.
        /// </summary>
        private void OnCraneDropdownValueChanged()
        {
            int craneIndex = CraneDropdown.GetValue().Item1;
            if (craneIndex != TopAndBottomBarParameter.lstSelectedCraneIndex)
            {
                m_postUpdateForChange = true;
                TopAndBottomBarParameter.lstSelectedCraneIndex = craneIndex;
                TopAndBottomBarParameter._SomethingChanged = TopAndBottomBarParameter.newCraneSelected = true;
                // Both copies are needed because UpdateMenu replaces the parameter. The local copy
                // lets it restore the flag if the new parameter arrives with it false.
                respondingToCraneChange = TopAndBottomBarParameter.responseToChangeCrane = true;
            }
            if (!m_postUpdateForChange)
                return;
            m_postUpdateForChange = false;
            SendServerUpdates();
            RequestServerUpdate();
            m_updatedSinceLastPost = false;
        }

        /// <summary>
        /// Fills crane 1's crawler cells only if the panel is flagged and a back-image URL was
        /// supplied; with no URL the cells keep their previous numbers. The values are also written
        /// to the Unity log.
        /// </summary>
        private void ProcessPanelCrawlerLoad(TopAndBottomBarParameter.Controls_CraneLoadsModel cLoad)
        {
            if (cLoad != null && cLoad.panelCrawlerLoadVisible)
            {
                string imageUrl = cLoad.panelCrawlerLoadBackImageUrl;
                if (!string.IsNullOrEmpty(imageUrl))
                {
                    GetResultsImage(imageUrl, crawlerLoadImage1);
                    crawlerHeelValue1.SetValue(cLoad.btnCrawlerHeelLoadText, false);
                    crawlerLengthValue1.SetValue(cLoad.litCrawlerBearingLengthText, false);
                    crawlerToeValue1.SetValue(cLoad.btnCrawlerToeLoadText, false);
                    Debug.Log("Heel: " + cLoad.btnCrawlerHeelLoadText);
                    Debug.Log("Length: " + cLoad.litCrawlerBearingLengthText);
                    Debug.Log("Toe: " + cLoad.btnCrawlerToeLoadText);
                }
            }
        }

        /// <summary>
        /// Loads the fixed outrigger image path rather than a URL from cLoad, then writes the
        /// outrigger load text.
        /// </summary>
        private void ProcessPanelOutriggerLoad(TopAndBottomBarParameter.Controls_CraneLoadsModel cLoad)
        {
            if (cLoad != null && cLoad.panelOutriggerLoadVisible)
            {
                string imageUrl = panelOutriggerLoadVisibleImageURL;
                if (!string.IsNullOrEmpty(imageUrl))
                {
                    GetResultsImage(imageUrl, outriggerLoadImage1);
                    outriggerLoadValue1.SetValue(cLoad.btnOutriggerLoadText, false);
                    Debug.Log("Outrigger Load: " + cLoad.btnOutriggerLoadText);
                }
            }
        }

        /// <summary>
        /// Loads the fixed mat pressure image path, then writes the mat pressure text.
        /// </summary>
        private void ProcessPanelMatPressure(TopAndBottomBarParameter.Controls_CraneLoadsModel cLoad)
        {
            if (cLoad != null && cLoad.panelMatPressureVisible)
            {
                string imageUrl = panelMatPressureVisibleImageURL;
                if (!string.IsNullOrEmpty(imageUrl))
                {
                    GetResultsImage(imageUrl, matPressureImage1);
                    matPressureValue1.SetValue(cLoad.btnMatPressureText, false);
                    Debug.Log("Mat Pressure: " + cLoad.btnMatPressureText);
                }
            }
        }

        /// <summary>
        /// Rebuilds crane 1's result area from craneLoads1. Everything is hidden first, so all
        /// panels stay hidden when there is no load data. Each flagged panel re-enables the shared
        /// container; for example, crawler false and outrigger and mat true shows the container
        /// with only the outrigger and mat panels.
        /// </summary>
        private void FillGBPCells()
        {
            loadPressureContainer1.SetActive(false);

            crawlerLoadImage1.SetActive(false);
            panelOutriggerLoad1.SetActive(false);
            panelMatPressure1.SetActive(false);

            var cLoad = TopAndBottomBarParameter.craneLoads1;
            if (cLoad == null)
                return;

            bool isPanelCrawlerVisible = cLoad.panelCrawlerLoadVisible;
            bool isPanelOutriggerVisible = cLoad.panelOutriggerLoadVisible;
            bool isPanelMatPressureVisible = cLoad.panelMatPressureVisible;

            if (isPanelCrawlerVisible)
            {
                loadPressureContainer1.SetActive(true);
                crawlerLoadImage1.SetActive(true);
                ProcessPanelCrawlerLoad(cLoad);
            }

            if (isPanelOutriggerVisible)
            {
                loadPressureContainer1.SetActive(true);
                panelOutriggerLoad1.SetActive(true);
                ProcessPanelOutriggerLoad(cLoad);
            }

            if (isPanelMatPressureVisible)
            {
                loadPressureContainer1.SetActive(true);
                panelMatPressure1.SetActive(true);
                ProcessPanelMatPressure(cLoad);
            }
        }

        /// <summary>
        /// Builds the request URL through URILibrary and hands it to WebCallsUtil.AddTexture with
        /// the target's GameObject name, so the target is identified by name rather than by
        /// reference.
        /// </summary>
        private void GetResultsImage(string imageURL, GameObject imageObject)
        {
            string url = URILibrary.GBPResultsImage(imageURL);
            WebCallsUtil.AddTexture(imageObject.name, url, 0);
        }
        #region Update From Server  Local Update
        /// <summary>
        /// The body runs once per post cycle. The first call after a dropdown post has cleared
        /// m_updatedSinceLastPost notifies subscribers and requests data. Later calls do nothing
        /// until the flag is cleared again, either by a dropdown post or through
        /// UpdatedSinceLastPost.
        /// </summary>
        public void CheckMenuState()
        {
            if (!m_updatedSinceLastPost)
            {
                m_updatedSinceLastPost = true;
                NetworkPanelManagerUpdate?.Invoke();            // Sends updates to PanelManager
                RequestServerUpdate();
            }
        }

        /// <summary>
        /// Lets other code re-arm or suppress CheckMenuState.
        /// </summary>
        public bool UpdatedSinceLastPost
        {
            get { return m_updatedSinceLastPost; }
            set { m_updatedSinceLastPost = value; }
        }

        /// <summary>
        /// Applies server state received through SettingsChanged; the cast throws
        /// InvalidCastException for any other parameter type. The order is: adopt the parameter,
        /// restore a pending crane switch, clear the bottom-bar flags, set visibility, then refresh
        /// the dropdowns, lock icon, crane rows, warnings and result panels. It then writes the
        /// bottom-bar values and finally ends any crane switch.
        /// </summary>
        public void UpdateMenu(AbstractParameter _abstractParameter)
        {
            TopAndBottomBarParameter = (TopAndBottomBarParameter)_abstractParameter;
            // The chart radius visual is refreshed only when that setting is on.
            if (SettingsManager.Instance.ShowLoadChartRadius)
                ChartRadius.UpdateChartRadius();    // Update Chart Radius Visualization If Crane Changes
            // If a crane switch is pending locally but the new parameter says otherwise, it is
            // kept pending so handlers still ignore the values written below. The reverse case is
            // left as received.
            if (respondingToCraneChange != TopAndBottomBarParameter.responseToChangeCrane && respondingToCraneChange)
                TopAndBottomBarParameter.responseToChangeCrane = respondingToCraneChange;

            // Clears the eleven bottom-bar change flags so the next post reports only new edits;
            // other flags such as _SomethingChanged are left as received.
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

            // Visibility here follows each control's interactable flag. The boom-angle and
            // jib-offset editors are set again by UpdateFixedOffsetEditors from their visible
            // flags, and because that call comes later it has the final say.
            CurCraneCenterPinX.gameObject.SetActive(TopAndBottomBarParameter.txtCPX.interactable);
            CurCraneCenterPinY.gameObject.SetActive(TopAndBottomBarParameter.txtCPY.interactable);
            CurCraneCenterPinZ.gameObject.SetActive(TopAndBottomBarParameter.txtCPZ.interactable);
            CurCraneCarrierAngle.gameObject.SetActive(TopAndBottomBarParameter.txtCA.interactable);
            CurCraneSwingAngle.gameObject.SetActive(TopAndBottomBarParameter.txtSA.interactable);
            CurCraneBoomAngle.gameObject.SetActive(TopAndBottomBarParameter.txtBA.interactable);
            CurCraneFixedBoomAngle.gameObject.SetActive(TopAndBottomBarParameter.lstBA.interactable);
            CurCraneJibOffset.gameObject.SetActive(TopAndBottomBarParameter.txtJO.interactable);
            CurCraneFixedJibOffset.gameObject.SetActive(TopAndBottomBarParameter.lstJO.interactable);
            CurCraneHookHeight.gameObject.SetActive(TopAndBottomBarParameter.txtHH.interactable);
            CurCraneLoadX.gameObject.SetActive(TopAndBottomBarParameter.txtLoadX.interactable);
            CurCraneLoadY.gameObject.SetActive(TopAndBottomBarParameter.txtLoadY.interactable);
            CurCraneLoadZ.gameObject.SetActive(TopAndBottomBarParameter.txtLoadZ.interactable);
            // activeSelf reads the flags just set above, regardless of whether a parent is
            // visible.
            bool loadRowVisible = CurCraneLoadX.gameObject.activeSelf ||
                                  CurCraneLoadY.gameObject.activeSelf ||
                                  CurCraneLoadZ.gameObject.activeSelf;
            LoadLockButton.gameObject.SetActive(loadRowVisible);

            // The refreshes that follow read only the new parameter. UpdateFixedOffsetEditors must
            // still run after the interactable pass above so that its visibility choice wins.
            UpdateCraneDropdown();
            UpdateFixedOffsetEditors();
            UpdateLockLoadStatus();
            FillCraneTables();
            UpdateWarnings();
            FillGBPCells();

            // Local function called above; C# allows calling it before its declaration.
            void FillCraneTables()
            {
                // Strips a leading list number such as "12) " from the crane label, so "2)
                // Crawler" becomes "Crawler"; a label without that prefix is unchanged.
                string noIndexCraneName = Regex.Replace(TopAndBottomBarParameter.litCrane1, @"^[1-9]\d*\) ", "");

                CraneName1.SetValue(noIndexCraneName, false);
                // Radius text that float.TryParse rejects under the current culture is shown as 0.
                CraneRadius1.SetValue(float.TryParse(TopAndBottomBarParameter.txtLR1.text, out float x) ? x : 0, false);
                CraneTipHeight1.SetValue(TopAndBottomBarParameter.txtTH1.text, false);
                CraneCapacity1.SetValue(TopAndBottomBarParameter.txtCap1.text, false);
                CraneLoadWeight1.SetValue(TopAndBottomBarParameter.txtLW1.text, false);

                // Rows 2 and 3 are filled only when visible, so a hidden row keeps its last
                // values.
                CraneContainer2?.SetActive(TopAndBottomBarParameter.craneRow2Visible);
                if (TopAndBottomBarParameter.craneRow2Visible)
                {
                    noIndexCraneName = Regex.Replace(TopAndBottomBarParameter.litCrane2, @"^[1-9]\d*\) ", "");
                    CraneName2.SetValue(noIndexCraneName, false);
                    CraneRadius2.SetValue(float.TryParse(TopAndBottomBarParameter.txtLR2.text, out float y) ? y : 0, false);
                    CraneTipHeight2.SetValue(TopAndBottomBarParameter.txtTH2.text, false);
                    CraneCapacity2.SetValue(TopAndBottomBarParameter.txtCap2.text, false);
                    CraneLoadWeight2.SetValue(TopAndBottomBarParameter.txtLW2.text, false);
                }

                CraneContainer3?.SetActive(TopAndBottomBarParameter.craneRow3Visible);
                if (TopAndBottomBarParameter.craneRow3Visible)
                {
                    // Same stripping for the third row: "3) Name" becomes "Name".
                    noIndexCraneName = Regex.Replace(TopAndBottomBarParameter.litCrane3, @"^[3-9]\d*\) ", "");
                    CraneName3.SetValue(noIndexCraneName, false);
                    CraneRadius3.SetValue(float.TryParse(TopAndBottomBarParameter.txtLR3.text, out float z) ? z : 0, false);
                    CraneTipHeight3.SetValue(TopAndBottomBarParameter.txtTH3.text, false);
                    CraneCapacity3.SetValue(TopAndBottomBarParameter.txtCap3.text, false);
                    CraneLoadWeight3.SetValue(TopAndBottomBarParameter.txtLW3.text, false);
                }
            }

            // Bottom-bar values are written after visibility is settled. Text that fails to parse
            // becomes 0, and the reused out variable a carries each result.
            CurCraneCenterPinX.SetValue(float.TryParse(TopAndBottomBarParameter.txtCPX.text, out float a) ? a : 0, false);
            CurCraneCenterPinY.SetValue(float.TryParse(TopAndBottomBarParameter.txtCPY.text, out a) ? a : 0, false);
            CurCraneCenterPinZ.SetValue(float.TryParse(TopAndBottomBarParameter.txtCPZ.text, out a) ? a : 0, false);
            CurCraneCarrierAngle.SetValue(float.TryParse(TopAndBottomBarParameter.txtCA.text, out a) ? a : 0, false);
            CurCraneSwingAngle.SetValue(float.TryParse(TopAndBottomBarParameter.txtSA.text, out a) ? a : 0, false);
            CurCraneBoomAngle.SetValue(float.TryParse(TopAndBottomBarParameter.txtBA.text, out a) ? a : 0, false);
            CurCraneJibOffset.SetValue(float.TryParse(TopAndBottomBarParameter.txtJO.text, out a) ? a : 0, false);
            CurCraneHookHeight.SetValue(float.TryParse(TopAndBottomBarParameter.txtHH.text, out a) ? a : 0, false);
            CurCraneLoadX.SetValue(float.TryParse(TopAndBottomBarParameter.txtLoadX.text, out a) ? a : 0, false);
            CurCraneLoadY.SetValue(float.TryParse(TopAndBottomBarParameter.txtLoadY.text, out a) ? a : 0, false);
            CurCraneLoadZ.SetValue(float.TryParse(TopAndBottomBarParameter.txtLoadZ.text, out a) ? a : 0, false);

            // Ends a crane switch once the new data is on screen. Both copies are cleared so the
            // next user edit posts normally.
            if (respondingToCraneChange && TopAndBottomBarParameter.responseToChangeCrane)
            {
                TopAndBottomBarParameter.responseToChangeCrane = false;
                respondingToCraneChange = false;        // reset after menu update for crane change
            }
        }

        /// <summary>
        /// Each line sets a cell's highlight from its cssClass and ORs that result into the row
        /// flag, because a C# assignment yields the assigned value. Example: only txtLW2 has the
        /// Warning class, so crane 2's load-weight cell lights, warning2 is true and box 2 shows.
        /// </summary>
        private void UpdateWarnings()
        {
            bool warning1 = false;
            bool warning2 = false;
            bool warning3 = false;

            warning1 |= CraneCapacity1.GetComponent<Nova.UIBlock2D>().BodyEnabled = TopAndBottomBarParameter.txtCap1.cssClass == "Warning";
            warning1 |= CraneLoadWeight1.GetComponent<Nova.UIBlock2D>().BodyEnabled = TopAndBottomBarParameter.txtLW1.cssClass == "Warning";
            warning1 |= CraneRadius1.GetComponent<Nova.UIBlock2D>().BodyEnabled = TopAndBottomBarParameter.txtLR1.cssClass == "Warning";

            warning2 |= CraneCapacity2.GetComponent<Nova.UIBlock2D>().BodyEnabled = TopAndBottomBarParameter.txtCap2.cssClass == "Warning";
            warning2 |= CraneLoadWeight2.GetComponent<Nova.UIBlock2D>().BodyEnabled = TopAndBottomBarParameter.txtLW2.cssClass == "Warning";
            warning2 |= CraneRadius2.GetComponent<Nova.UIBlock2D>().BodyEnabled = TopAndBottomBarParameter.txtLR2.cssClass == "Warning";

            warning3 |= CraneCapacity3.GetComponent<Nova.UIBlock2D>().BodyEnabled = TopAndBottomBarParameter.txtCap3.cssClass == "Warning";
            warning3 |= CraneLoadWeight3.GetComponent<Nova.UIBlock2D>().BodyEnabled = TopAndBottomBarParameter.txtLW3.cssClass == "Warning";
            warning3 |= CraneRadius3.GetComponent<Nova.UIBlock2D>().BodyEnabled = TopAndBottomBarParameter.txtLR3.cssClass == "Warning";

            // The capacity warning takes precedence over the CSS warning; with neither, the text
            // is hidden.
            string warningMessage = "";
            if (!string.IsNullOrEmpty(TopAndBottomBarParameter.customCapacityWarning))
                warningMessage = TopAndBottomBarParameter.customCapacityWarning;
            else if (!string.IsNullOrEmpty(TopAndBottomBarParameter.customCssWarning))
                warningMessage = TopAndBottomBarParameter.customCssWarning;

            // A message always lights box 1, even when no crane-1 cell is flagged.
            warning1 |= !string.IsNullOrEmpty(warningMessage);

            WarningText.SetValue(warningMessage, false);
            WarningText.gameObject.SetActive(!string.IsNullOrEmpty(warningMessage));
            warningBox1.SetActive(warning1);
            warningBox2.SetActive(warning2);
            warningBox3.SetActive(warning3);
        }

        /// <summary>
        /// Swaps the lock sprite only when a non-empty URL differs from the cached one; an empty
        /// URL leaves the current sprite. Example: the locked path arrives after the unlocked one,
        /// so the cache updates and LockedSprite is shown; the same path on the next refresh does
        /// nothing.
        /// </summary>
        public void UpdateLockLoadStatus()
        {
            if (!string.IsNullOrEmpty(TopAndBottomBarParameter.loadLockImageURL) && TopAndBottomBarParameter.loadLockImageURL != currentLockImage)
            {
                currentLockImage = TopAndBottomBarParameter.loadLockImageURL;

                if (currentLockImage == tiltUpImageURL)
                {
                    LoadLockedImage.SetImage(TiltUpSprite);
                }
                else if (currentLockImage == lockedImageURL)
                {
                    LoadLockedImage.SetImage(LockedSprite);
                }
                else if (currentLockImage == unlockedImageURL)
                {
                    LoadLockedImage.SetImage(UnlockedSprite);
                }
            }
        }

        /// <summary>
        /// Updates Server with Data from UI and subsequently requests the most recent Server Data when commands are complete  
        /// </summary>
        public void SendServerUpdates()
        {
            // The parameter is refreshed from the editors before posting, so the post carries
            // every current value and not only the flagged one.
            UpdateMenuParameters();
            // GetUpdatedParameter returns the shared parameter field itself.
            CommLineOut.Instance.PostMenuToServer(GetURI(), GetUpdatedParameter(), null);
            // Input is locked after posting, if anything is subscribed to LockInput.
            InputManager.LockInput?.Invoke();
        }

        /// <summary>
        /// Copies editor state into the parameter's text fields, so every post carries the whole
        /// bottom bar, unchanged fields included.
        /// </summary>
        private void UpdateMenuParameters()
        {
            // Carries the local crane-switch flag into the outgoing parameter.
            TopAndBottomBarParameter.responseToChangeCrane = respondingToCraneChange;
            TopAndBottomBarParameter.txtLR1.text = CraneRadius1.GetValue().ToString();
            TopAndBottomBarParameter.txtCPX.text = CurCraneCenterPinX.GetValue().ToString();
            TopAndBottomBarParameter.txtCPY.text = CurCraneCenterPinY.GetValue().ToString();
            TopAndBottomBarParameter.txtCPZ.text = CurCraneCenterPinZ.GetValue().ToString();
            TopAndBottomBarParameter.txtCA.text = CurCraneCarrierAngle.GetValue().ToString();
            TopAndBottomBarParameter.txtSA.text = CurCraneSwingAngle.GetValue().ToString();

            // lstBA.visible decides the boom angle source. If the list is visible, the dropdown
            // text fills lstBA's value, its text and txtBA, and the index comes from
            // fixedBoomAngle. Otherwise the numeric editor fills txtBA if it is visible. If
            // neither is visible, txtBA stays as received.
            if (TopAndBottomBarParameter.lstBA.visible)
            {
                // GetComponentInChildren also searches the object itself, so this finds the
                // dropdown on CurCraneFixedBoomAngle or on one of its children.
                string value = CurCraneFixedBoomAngle.GetComponentInChildren<DropDownEditor>().GetValue().Item2;
                TopAndBottomBarParameter.lstBA.selectedIndex = fixedBoomAngle;
                TopAndBottomBarParameter.lstBA.selectedValue = value;
                TopAndBottomBarParameter.lstBA.selectedText = value;
                TopAndBottomBarParameter.txtBA.text = value;
            }
            else if (TopAndBottomBarParameter.txtBA.visible)
                TopAndBottomBarParameter.txtBA.text = CurCraneBoomAngle.GetValue().ToString();

            // Jib offset uses the same scheme, but its index is read from the dropdown at post
            // time instead of from a cached field.
            if (TopAndBottomBarParameter.lstJO.visible)
            {
                var editor = CurCraneFixedJibOffset.GetComponentInChildren<DropDownEditor>();
                int index = editor.GetValue().Item1;
                string value = editor.GetValue().Item2;
                TopAndBottomBarParameter.lstJO.selectedIndex = index;
                TopAndBottomBarParameter.lstJO.selectedValue = value;
                TopAndBottomBarParameter.lstJO.selectedText = value;
                TopAndBottomBarParameter.txtJO.text = value;
            }
            else if (TopAndBottomBarParameter.txtJO.visible)
                TopAndBottomBarParameter.txtJO.text = CurCraneJibOffset.GetValue().ToString();

            TopAndBottomBarParameter.txtHH.text = CurCraneHookHeight.GetValue().ToString();

            TopAndBottomBarParameter.txtLoadX.text = CurCraneLoadX.GetValue().ToString();
            TopAndBottomBarParameter.txtLoadY.text = CurCraneLoadY.GetValue().ToString();
            TopAndBottomBarParameter.txtLoadZ.text = CurCraneLoadZ.GetValue().ToString();

            // Rebuilds dropdown options and selections from the parameter that was just updated.
            UpdateCraneDropdown();
            UpdateFixedOffsetEditors();
        }

        /// <summary>
        /// The URI and command name identify this panel's data to CommLineOut for both posting and
        /// requesting.
        /// </summary>
        public string GetURI() { return URILibrary.TopAndBottomBarURI(); }
        public string GetCommandName() { return "TopAndBottomBarCommand"; }
        public AbstractParameter GetUpdatedParameter() { return TopAndBottomBarParameter; }
        #endregion
        #region Events, Interaction & Update of UI  
        /// <summary>
        /// Handle crane add
        /// </summary>
        public void AddCrane()
        {
            // Flags an add with removeCrane forced to the opposite value, posts, requests the
            // refreshed panel, then reloads the crane configuration menu.
            TopAndBottomBarParameter.addCrane = true;
            TopAndBottomBarParameter.removeCrane = !TopAndBottomBarParameter.addCrane;
            SendServerUpdates();
            RequestServerUpdate();
            // The configuration menu is loaded right after the request is issued; nothing here
            // waits for the reply.
            GlobalSettings.MenuData.CraneConfiguration.LoadMenu();
        }

        /// <summary>
        /// Handle crane remove
        /// </summary>
        public void RemoveCrane()
        {
            // The crane to remove is the one currently selected in the dropdown, copied into
            // lstSelectedCraneIndex before posting.
            TopAndBottomBarParameter.addCrane = false;
            TopAndBottomBarParameter.removeCrane = !TopAndBottomBarParameter.addCrane;
            TopAndBottomBarParameter.lstSelectedCraneIndex = CraneDropdown.GetValue().Item1;
            SendServerUpdates();
            RequestServerUpdate();
        }

        /// <summary>
        /// Chooses between the free-entry and list editors for boom angle and jib offset from the
        /// parameter's visible flags, and loads the list options. Example: with txtJO hidden and
        /// lstJO visible, the jib containers and dropdown show, filled from lstJO.listText and set
        /// to lstJO.selectedIndex.
        /// </summary>
        public void UpdateFixedOffsetEditors()
        {
            CurCraneBoomAngle.gameObject.SetActive(TopAndBottomBarParameter.txtBA.visible);
            CurCraneFixedBoomAngle.gameObject.SetActive(TopAndBottomBarParameter.lstBA.visible);
            if (!TopAndBottomBarParameter.txtJO.visible && !TopAndBottomBarParameter.lstJO.visible)
            {
                foreach (var jibOffsetContainer in JibOffsetContainers)
                    jibOffsetContainer.SetActive(false);
            }
            else
            {
                foreach (var jibOffsetContainer in JibOffsetContainers)
                    jibOffsetContainer.SetActive(true);
            }
            CurCraneJibOffset.gameObject.SetActive(TopAndBottomBarParameter.txtJO.visible);
            CurCraneFixedJibOffset.gameObject.SetActive(TopAndBottomBarParameter.lstJO.visible);

            if (TopAndBottomBarParameter.lstBA.visible)
            {
                // Boom angle options use listValues, while the jib offset options below use
                // listText.
                CurCraneFixedBoomAngle.SetOptions(TopAndBottomBarParameter.lstBA.listValues);
                CurCraneFixedBoomAngle.SetValue(TopAndBottomBarParameter.lstBA.selectedIndex);
            }

            if (TopAndBottomBarParameter.lstJO.visible)
            {
                List<string> values = new List<string>();
                foreach (string text in TopAndBottomBarParameter.lstJO.listText)
                {
                    values.Add(text);
                }
                CurCraneFixedJibOffset.SetOptions(values);
                CurCraneFixedJibOffset.SetValue(TopAndBottomBarParameter.lstJO.selectedIndex);
            }
        }

        /// <summary>
        /// Shows or hides the add and remove buttons, rebuilds the crane list from lstCurCrane and
        /// reselects lstSelectedCraneIndex.
        /// </summary>
        public void UpdateCraneDropdown()
        {
            AddCraneButton.gameObject.SetActive(TopAndBottomBarParameter.btnAddCraneVisible);
            RemoveCraneButton.gameObject.SetActive(TopAndBottomBarParameter.btnRemoveCraneVisible);
            List<string> values = new List<string>();
            foreach (string text in TopAndBottomBarParameter.lstCurCrane)
            {
                values.Add(text);
            }
            CraneDropdown.SetOptions(values);
            CraneDropdown.SetValue(TopAndBottomBarParameter.lstSelectedCraneIndex);
        }

        /// <summary>
        /// With tiltUpLoad set, no lock flags are raised, but the post and refresh still run, so
        /// the panel re-syncs without a lock change.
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

        #endregion
        /// <summary>
        /// Asks CommLineOut for this panel's data under its URI and command name. UpdateMenu,
        /// subscribed to TopAndBottomBarCommand.SettingsChanged, applies the refreshed parameter.
        /// </summary>
        public void RequestServerUpdate()
        {
            CommLineOut.Instance.ReceiveDataFromServer(GetURI(), GetCommandName(), null);
        }
        #region Utilities
        /// <summary>
        /// Row 1 always counts, and rows 2 and 3 add one each when active in the hierarchy. The
        /// result is therefore 1 to 3, and a row under a hidden parent is not counted.
        /// </summary>
        public int GetActiveNumberCraneContainers()
        {
            int numActiveContainers = 1;
            if (CraneContainer2.activeInHierarchy)
                numActiveContainers++;
            if (CraneContainer3.activeInHierarchy)
                numActiveContainers++;
            return numActiveContainers;
        }
        #endregion
    }
}
