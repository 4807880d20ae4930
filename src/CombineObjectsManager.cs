/*
 * Shows a combine button in the action bar while the current selection qualifies, and on click
 * builds one new object from that selection. Start looks up the action bar and selection manager,
 * and OnEnable and OnDisable tie OnSelectionChanged to the selection-changed event. Each change
 * re-runs ShowCombineButton, and the button is fetched and wired to CombineObjects only the first
 * time it has to be shown.
 */
using AlmostEngine.Screenshot;
using GalraTix;
using static OnlineMaps;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CombineObjectsManager : MonoBehaviour
{
    ActionBar actionBar;
    Button combineObjectsButton;
    SelectionManager selectionManager;

    void Start()
    {
        actionBar = FindFirstObjectByType<ActionBar>();
        selectionManager = FindFirstObjectByType<SelectionManager>();
    }

    // Subscribe to the event when the script is enabled
    void OnEnable()
    {
        A1ABHEventController.SelectedObjectsChanged += OnSelectionChanged;
    }

    // Unsubscribe from the event when the script is disabled
    void OnDisable()
    {
        A1ABHEventController.SelectedObjectsChanged -= OnSelectionChanged;
    }

    /// <summary>
    /// Adds a VertObjectLogic to a new GameObject named CombinedObject. If any selected object has
    /// an OnlineMapsBuildingBuiltIn, the component looked up on every selected object is passed as
    /// a list; otherwise the parameterless overload runs.
    /// </summary>
    void CombineObjects()
    {
        if (IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects.Count == 0)
        {
            Debug.Log("No objects selected");
            return;
        }

        GameObject newObject = new GameObject("CombinedObject");
        VertObjectLogic vertObjectLogic = newObject.AddComponent<VertObjectLogic>();

        if (IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects.Any(o => o.GetComponent<OnlineMapsBuildingBuiltIn>() != null))
        {
            vertObjectLogic.CreateJobsiteObject(IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects
             .Select(o => o.GetComponent<OnlineMapsBuildingBuiltIn>()).ToList());
        }
        else
        {
            vertObjectLogic.CreateJobsiteObject();
        }
    }

    void OnSelectionChanged()
    {
        if (ShowCombineButton()) 
        {
            // The listener is added only on this first fetch, so later selection changes never
            // stack extra CombineObjects calls on the button.
            if (combineObjectsButton == null)
            {
                combineObjectsButton = actionBar.GetObjectCombineButton().GetComponent<Button>();
                combineObjectsButton.onClick.AddListener(CombineObjects);
            }
            combineObjectsButton.gameObject.SetActive(true);
        }
        else
        {
            // Until the button has been fetched the field is null, and the null-conditional turns
            // hiding into a no-op.
            combineObjectsButton?.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// With MapBuildingsSelect false, two or more objects must be selected; with it true, one is
    /// enough. For example, one object with it false gives false.
    /// </summary>
    private bool ShowCombineButton()
    {
        if (IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects.Count > 1 && selectionManager.MapBuildingsSelect == false)
        {
            return true;
        }
        else if(IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects.Count > 0 && selectionManager.MapBuildingsSelect == true) 
        {
            return true;
        }
        return false;
    }
}
