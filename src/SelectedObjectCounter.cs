/*
 * Shows how many objects are selected, counting either map buildings or other jobsite objects
 * depending on countBuildings. It refreshes whenever the controller's selection changes and
 * whenever either SelectionManager toggle fires, which also recolors the text. OnEnable finds the
 * SelectionManager before subscribing to it, and OnDisable removes the same handlers.
 */
using TMPro;
using UnityEngine;

public class SelectedObjectCounter : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI counter;
    [SerializeField] private bool countBuildings;
    SelectionManager SelectionManager;

    private void OnEnable()
    {
        if (SelectionManager == null)
        {
            SelectionManager = FindFirstObjectByType<SelectionManager>();
        }
        A1ABHEventController.SelectedObjectsChanged += UpdateSelectedObjectCount;
        SelectionManager.MapBuildingSelectToggled += UpdateSelectionColor;
        SelectionManager.MultiSelectToggled += UpdateSelectionColor;
        UpdateSelectedObjectCount();
    }

    private void OnDisable()
    {
        A1ABHEventController.SelectedObjectsChanged -= UpdateSelectedObjectCount;
        SelectionManager.MapBuildingSelectToggled -= UpdateSelectionColor;
        SelectionManager.MultiSelectToggled -= UpdateSelectionColor;
    }

    /// <summary>
    /// The text is white while the toggled selection mode is active and red otherwise.
    /// </summary>
    void UpdateSelectionColor(bool seletionIsActive)
    {
        counter.color = seletionIsActive ? Color.white : Color.red;
        UpdateSelectedObjectCount();
    }

    void UpdateSelectedObjectCount()
    {
        if (countBuildings)
        {
            var buildingNum = BuildingCount();
            // A count of zero shows an empty label rather than 0.
            counter.text = buildingNum == 0 ? "" : buildingNum.ToString();
        }
        else
        {
            var jobsiteNum = JobsiteObjectCount();
            counter.text = jobsiteNum == 0 ? "" : jobsiteNum.ToString();
        }
    }

    /// <summary>
    /// Classifies the whole selection by its first element only: if that element carries
    /// OnlineMapsBuildingBuiltIn, the full count is returned. So with three selected objects whose
    /// first is a building, this returns 3 and JobsiteObjectCount returns 0.
    /// </summary>
    int BuildingCount()
    {
        if (IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects == null) { return 0; }
        if (IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects.Count == 0) { return 0; }
        if (IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects[0].GetComponent<OnlineMapsBuildingBuiltIn>() != null) { return IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects.Count; }
        return 0;
    }

    int JobsiteObjectCount()
    {
        if (IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects == null) { return 0; }
        if (IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects.Count == 0) { return 0; }
        if (IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects[0].GetComponent<OnlineMapsBuildingBuiltIn>() == null) { return IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects.Count; }
        return 0;
    }
}
