/*
 * Shows or hides the separators and the relative-to and target rows of a rigging layer section,
 * leaving the active-hook row alone. When bReset is set, it sets the relative-to dropdown back to
 * its first entry.
 */
using UnityEngine;
using TMPro;

public class RiggingLayerSectionPanel : MonoBehaviour
{
    public GameObject seperator1;
    public GameObject activeHookParent;
    public GameObject relativeToParent;
    public GameObject targetObjParent;
    public GameObject seperator2;

    public TMP_Dropdown activeHookDropdown;
    public TMP_Dropdown relativeToDropdown;
    public TMP_Dropdown targetObjDropdown;

    public void SetActive(bool isActive, bool bReset = false)
    {
        seperator1.SetActive(isActive);
        relativeToParent.SetActive(isActive);
        targetObjParent.SetActive(isActive);
        seperator2.SetActive(isActive);
        if(bReset)
        {
            relativeToDropdown.value = 0;
        }
    }
}
