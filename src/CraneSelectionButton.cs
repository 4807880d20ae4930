/*
 * Fills in one crane list button. Init points the messenger at the target with the crane ID as its
 * int value, and shows the ID, the name and the selection highlight. After that, IsSelected only
 * switches the highlight.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.UI;

public class CraneSelectionButton : MonoBehaviour
{
    [SerializeField] private IXTELIXButtonMessenger messenger;

    [SerializeField] private TextMeshProUGUI craneID;
    [SerializeField] private TextMeshProUGUI craneName;
    [SerializeField] private Image selectionImage;

    public void Init(GameObject target, int _craneId, string _craneName, bool isActiveCrane)
    {
        messenger.target = target;
        messenger.intValue = _craneId;

        craneID.text = _craneId.ToString();
        craneName.text = _craneName;
        selectionImage.enabled = isActiveCrane;
    }

    public void IsSelected(bool bVal)
    {
        selectionImage.enabled = bVal;
    }
}
