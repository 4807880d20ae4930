/*
 * Sends the dropdown's selected index to a target object by SendMessage. The target is looked up
 * by name the first time it is missing and kept afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class A1ATMPDropDownMessenger : MonoBehaviour
{
    public GameObject target;
    public string targetName;
    public string functionName;
    public int dropDownValue = 0;

    Toggle toggle;
    TMPro.TMP_Dropdown tmpDropdown;

    void Start()
    {
        tmpDropdown = GetComponent<TMPro.TMP_Dropdown>();
        tmpDropdown.onValueChanged.AddListener(val => OnDropDownSelect(val));
    }

    void OnDropDownSelect(int value)
    {
        // Filters the selection: with dropDownValue 2, picking index 2 sends the message and index
        // 1 does nothing, while -1 lets every index through.
        if (dropDownValue == value || dropDownValue == -1)
        {
            if (target == null)
            {
                target = GameObject.Find(targetName);
            }
            if (target != null)
            {
                target.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
