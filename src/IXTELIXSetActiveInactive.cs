/*
 * Helpers wired from the inspector. They show, hide or flip a main object together with a list of
 * extra objects, swap a text between two strings, and flip the interactable state of a list of
 * buttons.
 */
using System.Collections.Generic;
using UnityEngine;

public class IXTELIXSetActiveInactive : MonoBehaviour
{
    [Header("Set Active/Inactive")]
    public GameObject objToToggle;
    public string objToToggleName;
    public bool assignFirstChildOfObjToToggleName;


    public List<GameObject> objectsToToggle = new List<GameObject>();

    //Text version
    [Header("Text Version")]
    public TMPro.TextMeshProUGUI textObj;
    public string activeText;
    public string inActiveText;

    //Button Version
    [Header("Button Version")]
    public List<UnityEngine.UI.Button> buttons = new List<UnityEngine.UI.Button>();

    public void SetActive(bool value)
    {
        // The main object is looked up by name only while it is unassigned, and is cached
        // afterwards. GameObject.Find finds only active objects, so a hidden target cannot be
        // located this way.
        if (objToToggle == null && !string.IsNullOrEmpty(objToToggleName))
        {
            objToToggle = GameObject.Find(objToToggleName);
        }
        if (objToToggle != null)
        {
            objToToggle.SetActive(value);
        }
        for (int i = 0; i < objectsToToggle.Count; i++)
        {
            objectsToToggle[i].SetActive(value);
        }
    }

    public void ToggleActive()
    {
        if (objToToggle == null && !string.IsNullOrEmpty(objToToggleName))
        {
            objToToggle = GameObject.Find(objToToggleName);
            // On the lookup-by-name path only, the found object is replaced by its first child,
            // and that child is what gets flipped from then on.
            if (assignFirstChildOfObjToToggleName)
            {
                objToToggle = objToToggle.transform.GetChild(0).gameObject;
            }
        }
        if (objToToggle != null)
        {
            objToToggle.SetActive(!objToToggle.activeSelf);
        }
        for (int i = 0; i < objectsToToggle.Count; i++)
        {
            objectsToToggle[i].SetActive(!objectsToToggle[i].activeSelf);
        }
    }

    public void SetMainToggleActive()
    {
        // Shows the main object and hides every listed one. Unlike SetActive and ToggleActive, it
        // does no lookup by name.
        if (objToToggle != null)
        {
            objToToggle.SetActive(true);
        }
        for (int i = 0; i < objectsToToggle.Count; i++)
        {
            objectsToToggle[i].SetActive(false);
        }
    }

    public void ToggleActiveText()
    {
        // Any text other than activeText, including the starting text, switches to activeText.
        if (textObj.text == activeText)
        {
            textObj.text = inActiveText;
        }
        else
        {
            textObj.text = activeText;
        }
    }

    public void ToggleButtonInteractableState()
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].interactable = !buttons[i].interactable;
        }
    }
}
