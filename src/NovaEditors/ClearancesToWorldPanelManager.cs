/*
 * Builds the clearance panel: one page per crane under the clearances container, each holding a
 * toggler for every significant point the ClearanceChecker holds. The arrows and crane-change
 * events choose which page is shown. Turning the show-clearances editor on rebuilds every page
 * through LoadClearanceLevels, and turning it off destroys them; the checker's update event
 * triggers the same rebuild. Pages live in activeCraneContainers, indexed by crane, and togglers
 * live in levelChildren. toggledIndexes remembers which point indexes the user switched off, so a
 * rebuild can switch them off again.
 */
using TalraRix.Common;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;
#region NOVA_SOFTWARE
using Nova;
using NovaSamples.UIControls;
#endregion

namespace NovaEditors
{
    public class ClearancesToWorldPanelManager : Battlehub.RTEditor.PanelManager
    {
        #region VARIABLES
        [Header("Cranes")]
        private List<GameObject> activeCraneContainers = new List<GameObject>();

        [Header("Levels")]
        private List<GameObject> levelChildren = new List<GameObject>();

        /// <summary>
        /// Filled lazily by the ClearanceChecker property; read it through the property, since this
        /// field stays null until the first access.
        /// </summary>
        private ClearanceChecker clearanceChecker;
        /// <summary>
        /// Point indexes the user switched off through ToggleClearanceLevel; it may hold duplicates
        /// and is emptied when the number of points changes.
        /// </summary>
        private List<int> toggledIndexes = new List<int>();
        #endregion

        #region PROPERTIES

        [Header("Buttons")]
        [SerializeField] private Button back;
        [SerializeField] private Button disable;
        [SerializeField] private Button enable;
        [SerializeField] private Button forward;

        [Header("Clearances")]
        [SerializeField] private BoolEditor m_ShowClearances;
        [SerializeField] private GameObject clearancesDataContainer;
        [SerializeField] private TextBlock activeCraneLabel;

        [Header("Containers")]
        [SerializeField] private GameObject clearancesContainer;

        [Header("Prefabs")]
        [SerializeField] private GameObject craneClearanceLevelsContainerPrefab;
        [SerializeField] private GameObject clearanceLevelTogglerPrefab;

        /// <summary>
        /// Finds the scene's ClearanceChecker on first use and reuses it; while none exists, the
        /// search repeats on every access.
        /// </summary>
        private ClearanceChecker ClearanceChecker
        {
            get
            {
                if (clearanceChecker == null)
                {
                    clearanceChecker = FindObjectOfType<ClearanceChecker>();
                }
                return clearanceChecker;
            }
        }

        private bool ClearancesEnabled
        {
            get
            {
                return SettingsManager.Instance.CurrentSettings.CheckClearances;
            }
        }

        /// <summary>
        /// Point count at the last rebuild, used to tell whether toggledIndexes still lines up with
        /// the checker's points.
        /// </summary>
        private int lastSigPointCount = 0;

        private int activeCraneIndex = 0;

        private int ActiveCraneIndex { get => activeCraneIndex; set => activeCraneIndex = value; }
        #endregion

        #region UNITY_CALLS
        void OnEnable()
        {
            ClearanceChecker.ClearancesToWorldUpdated += ClearancesToWorldUpdated;
            SetCurrentCraneCommand.CurrentCraneChanged += CurrentCraneChanged;

            m_ShowClearances.OnValueChanged += SetClearancesActive;
            back.OnClicked.AddListener(OnLeftArrowButtonClick);
            disable.OnClicked.AddListener(ToggleClearancesOffActiveCrane);
            enable.OnClicked.AddListener(ToggleClearancesOnActiveCrane);
            forward.OnClicked.AddListener(OnRightArrowButtonClick);
            // Pushes the stored CheckClearances value into the editor after SetClearancesActive is
            // subscribed; SetClearancesActive posts no settings edit when the value already
            // matches.
            m_ShowClearances.SendValueChanged(SettingsManager.Instance.CurrentSettings.CheckClearances);

            DialogPopUp popup = DialogPopUp.CreateNew("Warning: Showing clearances slows down the application. " +
                                           "Please keep them off when making changes to the jobsite.", "Clearance Menu Tooltip");
            popup.AddCloseButton("Confirm");
        }
        private void OnDisable()
        {
            ClearanceChecker.ClearancesToWorldUpdated -= ClearancesToWorldUpdated;
            SetCurrentCraneCommand.CurrentCraneChanged -= CurrentCraneChanged;

            m_ShowClearances.OnValueChanged -= SetClearancesActive;
            back.OnClicked.RemoveListener(OnLeftArrowButtonClick);
            disable.OnClicked.RemoveListener(ToggleClearancesOffActiveCrane);
            enable.OnClicked.RemoveListener(ToggleClearancesOnActiveCrane);
            forward.OnClicked.RemoveListener(OnRightArrowButtonClick);
        }

        public void OnLeftArrowButtonClick()
        {
            // Wraps around: with three pages, going left from 0 gives -1, which lands on 2. With
            // no pages the index stays -1 and the label reads "Crane 0".
            ActiveCraneIndex--;
            if (ActiveCraneIndex < 0)
            {
                ActiveCraneIndex = activeCraneContainers.Count - 1;
            }
            SetPageActive();
        }

        public void OnRightArrowButtonClick()
        {
            // Going right past the last page wraps to 0; with three pages, 2 becomes 3, which
            // resets to 0.
            ActiveCraneIndex++;
            if (ActiveCraneIndex >= activeCraneContainers.Count)
            {
                ActiveCraneIndex = 0;
            }
            SetPageActive();
        }

        public void SetPageIndexActive(int newIndex)
        {
            // DO NOT REFRESH THE CRANE PAGE IF REQUESTED ID IS ALREADY SET
            if (GlobalSettings.ActiveCraneID != newIndex)
            {
                // The guard above compares against GlobalSettings.ActiveCraneID, not
                // ActiveCraneIndex, so the page is refreshed whenever the request differs from
                // that global ID, even if this panel already shows it.
                ActiveCraneIndex = newIndex;

                // The toggle calls reach only togglers that are active in the hierarchy. This call
                // therefore turns off the points on the page still shown, and the call after
                // SetPageActive turns on those of the newly shown page.
                this.ToggleClearancesOffActiveCrane();
                // SET PAGE ACTIVE AFTER TOGGLES ARE CONFIGURED SO PAGE DOES NOT FLICK ON AND OFF
                SetPageActive();
                this.ToggleClearancesOnActiveCrane();
            }
        }

        #region BUTTONS
        public void ToggleClearancesOffActiveCrane()
        {
            // Pushes false into each visible toggler's editor; togglers on hidden pages are
            // skipped, so only the shown crane's points are affected.
            for (int i = 0; i < levelChildren.Count; i++)
            {
                if (levelChildren[i].activeInHierarchy)
                {
                    levelChildren[i].GetComponent<ClearanceLevelToggler>().ToggleVisibility.SendValueChanged(false);
                }
            }
        }

        public void ToggleClearancesOnActiveCrane()
        {
            // Same walk as above with true, again limited to togglers visible on the shown page.
            for (int i = 0; i < levelChildren.Count; i++)
            {
                if (levelChildren[i].activeInHierarchy)
                {
                    levelChildren[i].GetComponent<ClearanceLevelToggler>().ToggleVisibility.SendValueChanged(true);
                }
            }
        }
        #endregion

        #region EDITOR_VALUES
        /// <summary>
        /// Turns camera clearances in scene on and off
        /// Called when editor value is modified
        /// </summary>
        public void SetClearancesActive(bool value)
        {
            // Only a real change is reported, so re-sending the stored value posts nothing.
            if (value != SettingsManager.Instance.CurrentSettings.CheckClearances)
            {
                WebCallsUtil.SettingsEdited("CheckClearances", value.ToString());
            }

            // Showing clearances rebuilds every page from the checker's current points; hiding
            // them destroys all pages and forgets their togglers.
            clearancesDataContainer.SetActive(value);
            ClearanceChecker.ToggleClearances(value);

            // RESET TOGGLES
            if (!value)
            {
                ResetClearanceLevels();
            }
            else
            {
                LoadClearanceLevels();
            }
        }
        #endregion

        private void CurrentCraneChanged(int craneID)
        {
            // Crane IDs are used directly as page indexes.
            SetPageIndexActive(craneID);
        }

        public void ClearancesToWorldUpdated()
        {
            LoadClearanceLevels();
        }

        /// <summary>
        /// Reveal Active Crane Clearance Page, Disable all other opened Crane Clearance Pages
        /// </summary>
        public void SetPageActive()
        {
            // LEFT/RIGHT ARROWS SWAP BETWEEN THE CRANE PAGES, JUST SET ALL PAGES TO INACTIVE EXCEPT SELECTED ONE
            for (int i = 0; i < activeCraneContainers.Count; i++)
            {
                // Exactly one page stays active when ActiveCraneIndex is in range; an out-of-range
                // index hides them all.
                if(i != ActiveCraneIndex)
                {
                    activeCraneContainers[i].SetActive(false);
                }
                else
                {
                    activeCraneContainers[i].SetActive(true);
                }
            }
            // The label is one-based: index 0 shows "Crane 1".
            activeCraneLabel.Text = "Crane " + (ActiveCraneIndex + 1);
        }

        /// <summary>
        /// Destroy all Crane Clearance Pages and forget their level togglers
        /// </summary>
        public void ResetClearanceLevels()
        {
            DestroyActiveCraneContainers();
            levelChildren.Clear();
        }

        public void DestroyActiveCraneContainers()
        {
            for (int i = 0; i < activeCraneContainers.Count; i++)
            {
                // Unity destroys objects only at the end of the frame, so old pages may still
                // exist while LoadClearanceLevels creates new ones in the same call.
                Destroy(activeCraneContainers[i]);
            }
            activeCraneContainers.Clear();
        }

        public void CreateNewCraneContainer()
        {
            // Pages are appended in crane order, so page i belongs to crane i, one per crane in
            // GlobalSettings.CraneCount.
            for (int i = 0; i < GlobalSettings.CraneCount; i++)
            {
                activeCraneContainers.Add(Instantiate(craneClearanceLevelsContainerPrefab, clearancesContainer.transform));
            }
        }

        public Transform GetCranePage(int craneID)
        {
            // Throws if craneID is not below the number of pages created, for example for a point
            // whose craneID is at or past CraneCount.
            return activeCraneContainers[craneID].transform;
        }

        /// <summary>
        /// Load Clearances to People and World UI Panel
        /// </summary>
        public void LoadClearanceLevels()
        {
            // Every call starts from empty lists, so it replaces all pages and togglers.
            ResetClearanceLevels();
            CreateNewCraneContainer();
            SetPageActive(); // SET PAGE ACTIVE EARLY ON CREATE, IF WE DONT WE CAN HAVE VISIBILITY BUGS
            // When the point count changes, remembered indexes may point at different points, so
            // they are dropped. With five points and index 2 switched off, a rebuild still at five
            // disables point 2 again, while a rebuild at six forgets it.
            if(lastSigPointCount != ClearanceChecker.sigPoints.Count)
            {
                lastSigPointCount = ClearanceChecker.sigPoints.Count;
                toggledIndexes.Clear();
            }
            for (int i = 0; i < ClearanceChecker.sigPoints.Count; i++)
            {
                GameObject levelObj = Instantiate(clearanceLevelTogglerPrefab, GetCranePage(ClearanceChecker.sigPoints[i].craneID));

                ClearanceLevelToggler toggler = levelObj.GetComponent<ClearanceLevelToggler>();
                bool value = ClearanceChecker.sigPoints[i].isEnabled;
                string desc = ClearanceChecker.sigPoints[i].description;
                // The point's index becomes the toggler's name, which is how the toggler is
                // matched against toggledIndexes below.
                string name = i.ToString();
                bool isActiveCrane = ClearanceChecker.sigPoints[i].craneID == ActiveCraneIndex;

                toggler.Init(this, value, desc, name, ClearanceChecker.sigPoints[i].ClearanceMeasurementDisplay, isActiveCrane);

                // int.Parse throws unless the instantiated object's name is a plain integer by
                // this point.
                int togglerIndex = int.Parse(levelObj.name);
                // The toggler was initialised with isEnabled as read before this loop, so a
                // remembered point is disabled in the checker after its toggler was set up.
                for (int x = 0; x < toggledIndexes.Count; x++)
                {
                    if(togglerIndex == toggledIndexes[x])
                    {
                        ClearanceChecker.sigPoints[i].Enable(false);
                    }
                }

                levelChildren.Add(levelObj);
            }
        }

        public void ToggleClearanceLevel(bool value, int index)
        {
            // Changes the checker's point first, then records the choice so LoadClearanceLevels
            // can reapply it after a rebuild.
            ClearanceChecker.sigPoints[index].Enable(value);

            if(value == false)
            {
                toggledIndexes.Add(index);
            }
            else
            {
                // Walks backward so RemoveAt does not skip entries, removing every duplicate of
                // index.
                for (int i = toggledIndexes.Count - 1; i >= 0; i--)
                {
                    if(index == toggledIndexes[i])
                    {
                        toggledIndexes.RemoveAt(i);
                    }
                }
            }
        }
        #endregion
    }
}
