/*
 * Keeps one button in a list shown as active and the rest as inactive, like a tab bar. Buttons are
 * either assigned in the Inspector or, when findButtonChildren is set, gathered in Awake from
 * Button components below this object. OnSelectButton, and FindAndShowSelected through it, mark
 * the active button by recolouring or enabling its nested Images. OnSelectMenu does the same by
 * list index using only each button's first child. Afterwards every button receives a ToggleOn or
 * ToggleOff message.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Battlehub.UIControls;

public class IXTELIXButtonGroup : MonoBehaviour
{
    public bool findButtonChildren;
    public List<GameObject> buttons;

    public bool changeBorderColor;
    public Color defaultColor = Color.black;
    public Color highlightColor = Color.black;

    public string menuStyle = "";

    private void Awake()
    {
        if (findButtonChildren)
        {
            // GetComponentsInChildren also returns a Button on this object itself, and by default
            // it skips inactive children.
            var children = transform.GetComponentsInChildren<Button>();

            // The assigned list is replaced, not appended to, so any entries set in the Inspector
            // are discarded.
            buttons.Clear();
            foreach (var child in children)
            {
                buttons.Add(child.gameObject);
            }
        }
    }

    public void OnSelectButton(GameObject activeButtonObj)
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            // With changeBorderColor set, nested images are recoloured. Otherwise they are shown
            // or hidden.
            if (changeBorderColor)
            {
                if (activeButtonObj == buttons[i])  // Current button image border highlight.
                {
                    var images = buttons[i].transform.GetComponentsInChildren<Image>();

                    for (int j = 0; j < images.Length; j++)
                    {
                        // The button's own Image is skipped, so only nested images such as borders
                        // change.
                        if (images[j].gameObject != buttons[i])
                        {
                            images[j].color = highlightColor;

                            var menuStyles = images[j].GetComponent<UIMenuStyle>();
                            // The active button's UIMenuStyle gets an empty Name, while the other
                            // buttons get menuStyle.
                            if (menuStyles != null)
                                menuStyles.Name = "";
                        }
                    }
                }
                else // Disable other button image borders.
                {
                    var images = buttons[i].transform.GetComponentsInChildren<Image>();

                    for (int j = 0; j < images.Length; j++)
                    {
                        if (images[j].gameObject != buttons[i])
                        {
                            images[j].color = defaultColor;


                            var menuStyles = images[j].GetComponent<UIMenuStyle>();
                            if (menuStyles != null)
                                menuStyles.Name = menuStyle;

                        }
                    }

                }


            }
            else
            {
                var images = buttons[i].transform.GetComponentsInChildren<Image>();

                for (int j = 0; j < images.Length; j++)
                {
                    if (images[j].gameObject != buttons[i])
                    {
                        // Only the nested images of the active button stay enabled. A null or
                        // unknown activeButtonObj hides them on every button.
                        images[j].enabled = (activeButtonObj == buttons[i]);
                    }
                }
            }

            if (activeButtonObj == buttons[i])
            {
                // The button itself is passed as the argument, and no receiver is required, so
                // buttons without a ToggleOn handler are unaffected.
                buttons[i].SendMessage("ToggleOn", buttons[i], SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                buttons[i].SendMessage("ToggleOff", buttons[i], SendMessageOptions.DontRequireReceiver);
            }

        }
    }

    public void OnSelectMenu(int index)
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            // Each button needs a first child with an Image. An index outside the list, such as -1
            // or buttons.Count, turns every one of them off.
            buttons[i].transform.GetChild(0).gameObject.GetComponent<Image>().enabled = (i == index);

            if (i == index)
            {
                buttons[i].SendMessage("ToggleOn", buttons[i], SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                buttons[i].SendMessage("ToggleOff", buttons[i], SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public void FindAndShowSelected(string buttonName)
    {
        // Buttons are matched by GameObject name and the first match wins. An unknown name changes
        // nothing.
        var buttonToSelect = buttons.Find(x => x.name == buttonName);
        if (buttonToSelect != null)
        {
            OnSelectButton(buttonToSelect);
        }
    }
}
