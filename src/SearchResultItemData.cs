/*
 * Row view for one crane search result. Each text field sits two levels below the object that gets
 * switched, so a toggle hides or shows a whole labelled group. AssignButton binds the row's button
 * to report its result index.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SearchResultItemData : MonoBehaviour
{
    [SerializeField] private Button selectResultButton;

    public TextMeshProUGUI Crane;
    public TextMeshProUGUI CantCheckAvail;
    public TextMeshProUGUI BoomAndJib;
    public TextMeshProUGUI Range;
    public TextMeshProUGUI Base;
    public TextMeshProUGUI Counterweight;
    public TextMeshProUGUI Capacity;

    //extra information for in depth searches
    public TextMeshProUGUI LiftRadius;
    public TextMeshProUGUI TipHeight;
    public TextMeshProUGUI BoomAngle;
 

    public Image bgImage;

    public void ShowDetails(bool showDetails)
    {
        // Range and the three in-depth fields exclude each other: true hides Range and shows lift
        // radius, tip height and boom angle, and false does the reverse.
        ToggleGrandParentObject(Range.transform, !showDetails);
        ToggleGrandParentObject(LiftRadius.transform, showDetails);
        ToggleGrandParentObject(TipHeight.transform, showDetails);
        ToggleGrandParentObject(BoomAngle.transform, showDetails);
    }

    public void ShowCheckAvailability(bool showAvail)
    {
        ToggleGrandParentObject(CantCheckAvail.transform, showAvail);
    }

    private void ToggleGrandParentObject(Transform transform, bool isOn)
    {
        // Each field needs a grandparent, since a null parent here throws NullReferenceException.
        transform.parent.parent.gameObject.SetActive(isOn);
    }

    public void AssignButton(System.Action<int> action, int resultIndex)
    {
        // Removing old listeners first means a reused row reports only its newest index.
        selectResultButton.onClick.RemoveAllListeners();
        selectResultButton.onClick.AddListener(()=> { action?.Invoke(resultIndex); });
    }
}
