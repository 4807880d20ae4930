/*
 * Builds and drives the crane-to-crane clearance list. There is one page per crane, and each page
 * holds a ClearanceLevelToggler row for every significant point of the ClearanceToCraneChecker
 * that belongs to that crane. Only the page at ActiveCraneIndex is shown; the arrow buttons or the
 * current-crane event choose it. Rows report toggles back through ToggleClearanceLevel, which
 * enables or disables the point and records disabled indexes in toggledIndexes so they can be
 * reapplied on rebuild. The list is rebuilt when the checker raises its update event or clearances
 * are switched on, and torn down when they are switched off.
 */
using System.Collections.Generic;
using NovaSamples.UIControls;
using UnityEngine;

namespace NovaEditors
{
    public class ClearancesToCranesPanelManager : MonoBehaviour
    {
        private ClearanceToCraneChecker clearanceToCraneChecker;

        /// <summary>
        /// Found with FindObjectOfType on first use and cached; the search repeats on each access
        /// while none exists.
        /// </summary>
        ClearanceToCraneChecker ClearanceToCraneChecker
        {
            get
            {
                if (clearanceToCraneChecker == null)
                {
                    clearanceToCraneChecker = FindObjectOfType<ClearanceToCraneChecker>();
                }
                return clearanceToCraneChecker;
            }
        }

        [Header("Buttons")]
        [SerializeField] private Button back;
        [SerializeField] private Button disable;
        [SerializeField] private Button enable;
        [SerializeField] private Button forward;

        [Header("Clearances")]
        [SerializeField] private BoolEditor m_ShowClearances;
        [SerializeField] private GameObject clearancesDataContainer;
        [SerializeField] private Nova.TextBlock activeCraneLabel;

        [Header("Containers")]
        [SerializeField] private GameObject clearancesContainer;

        [Header("Cranes")]
        private List<GameObject> activeCraneContainers = new List<GameObject>();

        [Header("Levels")]
        private List<GameObject> levelChildren = new List<GameObject>();
        /// <summary>
        /// Indexes of points the user switched off. They survive rebuilds until the point count
        /// changes.
        /// </summary>
        private List<int> toggledIndexes = new List<int>();

        [Header("Prefabs")]
        [SerializeField] private GameObject craneClearanceLevelsContainerPrefab;
        [SerializeField] private GameObject clearanceLevelTogglerPrefab;

        /// <summary>
        /// Point count at the last build. A different count means stored indexes may now refer to
        /// other points, so toggledIndexes is cleared.
        /// </summary>
        private int lastSigPointCount = 0;

        private bool ClearancesEnabled
        {
            get
            {
                return SettingsManager.Instance.CurrentSettings.CheckCraneToCraneClearances;
            }
        }

        private int ActiveCraneIndex
        {
            get
            {
                return activeCraneIndex;
            }
            set
            {
                activeCraneIndex = value;
            }
        }

        private int activeCraneIndex = 0;

        private void OnEnable()
        {
            ClearanceToCraneChecker.ClearancesToCranesUpdated += ClearancesToWorldUpdated;
            SetCurrentCraneCommand.CurrentCraneChanged += CurrentCraneChanged;
            m_ShowClearances.OnValueChanged += SetClearancesActive;
            back.OnClicked.AddListener(OnLeftArrowButtonClick);
            disable.OnClicked.AddListener(ToggleClearancesOffActiveCrane);
            enable.OnClicked.AddListener(ToggleClearancesOnActiveCrane);
            forward.OnClicked.AddListener(OnRightArrowButtonClick);
            // SetClearancesActive posts an edit only when the value differs from the stored
            // setting, so sending the saved value posts nothing.
            m_ShowClearances.SendValueChanged(SettingsManager.Instance.CurrentSettings.CheckCraneToCraneClearances);
        }

        private void OnDisable()
        {
            ClearanceToCraneChecker.ClearancesToCranesUpdated -= ClearancesToWorldUpdated;
            SetCurrentCraneCommand.CurrentCraneChanged -= CurrentCraneChanged;
            m_ShowClearances.OnValueChanged -= SetClearancesActive;
            back.OnClicked.RemoveListener(OnLeftArrowButtonClick);
            disable.OnClicked.RemoveListener(ToggleClearancesOffActiveCrane);
            enable.OnClicked.RemoveListener(ToggleClearancesOnActiveCrane);
            forward.OnClicked.RemoveListener(OnRightArrowButtonClick);
        }

        /// <summary>
        /// Wraps around: with 3 pages, index 0 steps to 2.
        /// </summary>
        public void OnLeftArrowButtonClick()
        {
            ActiveCraneIndex--;
            if (ActiveCraneIndex < 0)
            {
                ActiveCraneIndex = activeCraneContainers.Count - 1;
            }
            SetPageActive();
        }

        /// <summary>
        /// Wraps past the last page: index 2 of 3 becomes 0.
        /// </summary>
        public void OnRightArrowButtonClick()
        {
            ActiveCraneIndex++;
            if (ActiveCraneIndex >= activeCraneContainers.Count)
            {
                ActiveCraneIndex = 0;
            }
            SetPageActive();
        }

        /// <summary>
        /// Acts only when newIndex differs from GlobalSettings.ActiveCraneID. The order matters
        /// because both toggle loops pick rows by activeInHierarchy. First the rows on the
        /// still-shown old page are switched off, then SetPageActive shows the new page, and then
        /// its rows are switched on.
        /// </summary>
        public void SetPageIndexActive(int newIndex)
        {
            if (GlobalSettings.ActiveCraneID != newIndex)
            {
                ActiveCraneIndex = newIndex;
                ToggleClearancesOffActiveCrane();
                SetPageActive();
                ToggleClearancesOnActiveCrane();
            }
        }

        public void ToggleClearancesOffActiveCrane()
        {
            // Rows on hidden pages fail activeInHierarchy, so only the shown page is affected.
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
            for (int i = 0; i < levelChildren.Count; i++)
            {
                if (levelChildren[i].activeInHierarchy)
                {
                    levelChildren[i].GetComponent<ClearanceLevelToggler>().ToggleVisibility.SendValueChanged(true);
                }
            }
        }

        /// <summary>
        /// The data container and the checker follow the value either way. The row list is torn
        /// down on false and rebuilt on true.
        /// </summary>
        public void SetClearancesActive(bool value)
        {
            if (value != SettingsManager.Instance.CurrentSettings.CheckCraneToCraneClearances)
            {
                WebCallsUtil.SettingsEdited("CheckCraneToCraneClearances", value.ToString());
            }
            clearancesDataContainer.SetActive(value);
            ClearanceToCraneChecker.ToggleClearances(value);

            if (!value)
            {
                ResetClearanceLevels();
            }
            else
            {
                LoadClearanceLevels();
            }
        }

        private void CurrentCraneChanged(int craneID)
        {
            SetPageIndexActive(craneID);
        }

        public void ClearancesToWorldUpdated()
        {
            LoadClearanceLevels();
        }

        /// <summary>
        /// Shows only the page at ActiveCraneIndex. The label is 1-based, so index 0 reads "Crane
        /// 1".
        /// </summary>
        public void SetPageActive()
        {
            for (int i = 0; i < activeCraneContainers.Count; i++)
            {
                if (i != ActiveCraneIndex)
                {
                    activeCraneContainers[i].SetActive(false);
                }
                else
                {
                    activeCraneContainers[i].SetActive(true);
                }
            }

            activeCraneLabel.Text = "Crane " + (ActiveCraneIndex + 1);
        }

        public void ResetClearanceLevels()
        {
            DestroyActiveCraneContainers();

            levelChildren.Clear();
        }


        public void DestroyActiveCraneContainers()
        {
            for (int i = 0; i < activeCraneContainers.Count; i++)
            {
                Destroy(activeCraneContainers[i]);
            }

            activeCraneContainers.Clear();
        }

        /// <summary>
        /// Adds GlobalSettings.CraneCount pages in order, so a point's craneID works as an index
        /// into activeCraneContainers.
        /// </summary>
        public void CreateNewCraneContainer()
        {
            for (int i = 0; i < GlobalSettings.CraneCount; i++)
            {
                GameObject _newCranePage = Instantiate(craneClearanceLevelsContainerPrefab, clearancesContainer.transform);

                activeCraneContainers.Add(_newCranePage);
            }
        }

        /// <summary>
        /// craneID must lie in 0 to page count minus 1, or the List indexer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Transform GetCranePage(int craneID)
        {
            return activeCraneContainers[craneID].transform;
        }

        /// <summary>
        /// Does a full rebuild each call. Example: with 4 points, the user earlier switched off
        /// point 2, so toggledIndexes holds 2. If row 2 sits on a hidden page, it is created and
        /// its point is disabled again at the check below, even if the checker marks it enabled. On
        /// the shown page, Init first calls ToggleClearanceLevel with the point's own state, and
        /// for an enabled point that removes 2 before the check.
        /// </summary>
        public void LoadClearanceLevels()
        {
            ResetClearanceLevels();

            CreateNewCraneContainer();
            SetPageActive();

            if (lastSigPointCount != ClearanceToCraneChecker.sigPoints.Count)
            {
                lastSigPointCount = ClearanceToCraneChecker.sigPoints.Count;

                toggledIndexes.Clear();
            }

            for (int i = 0; i < ClearanceToCraneChecker.sigPoints.Count; i++)
            {
                GameObject clearanceLevelGO = Instantiate(clearanceLevelTogglerPrefab, GetCranePage(ClearanceToCraneChecker.sigPoints[i].craneID).transform);

                ClearanceLevelToggler clearaceLevelToggler = clearanceLevelGO.GetComponent<ClearanceLevelToggler>();
                bool isOn = ClearanceToCraneChecker.sigPoints[i].isEnabled;
                string label = ClearanceToCraneChecker.sigPoints[i].description;
                string index = (i).ToString();
                bool _isOnActivePage = ClearanceToCraneChecker.sigPoints[i].craneID == ActiveCraneIndex;
                clearaceLevelToggler.Init(this, isOn, label, index, ClearanceToCraneChecker.sigPoints[i].ClearanceMeasurementDisplay, _isOnActivePage);

                // Init named the row with i, so j equals i here.
                int j = int.Parse(clearanceLevelGO.name);

                for (int k = 0; k < toggledIndexes.Count; k++)
                {
                    if (j == toggledIndexes[k])
                    {
                        ClearanceToCraneChecker.sigPoints[i].Enable(false);

                    }
                }
                levelChildren.Add(clearanceLevelGO);
            }
        }


        /// <summary>
        /// Disabling appends the index, possibly more than once. Enabling removes every copy,
        /// walking backwards so RemoveAt does not skip entries.
        /// </summary>
        public void ToggleClearanceLevel(bool value, int index)
        {
            ClearanceToCraneChecker.sigPoints[index].Enable(value);

            if (!value)
            {
                toggledIndexes.Add(index);
                return;
            }

            for (int i = toggledIndexes.Count - 1; i >= 0; i--)
            {
                if (index == toggledIndexes[i])
                {
                    toggledIndexes.RemoveAt(i);
                }
            }
        }
    }
}
