/*
 * Builds modal dialogs from a Resources prefab with CreateNew, then lets callers configure them by
 * chaining methods that each return the same dialog. Buttons are cloned from a prefab into a
 * container and named after their label, which is how HideButton finds them later. Close destroys
 * the dialog's GameObject. If the do-not-show toggle is on, Close first records the message text
 * in PlayerPrefs, and Start checks that record so a repeated message closes at once. CloseWhen
 * closes the dialog once a condition the caller supplies turns true.
 */
using NovaEditors;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

public class DialogPopUp : PopUpBase
{
    [SerializeField]
    private Button buttonPrefab;

    [SerializeField]
    private TextMeshProUGUI messageText;

    [SerializeField]
    private TextMeshProUGUI headerText;

    [SerializeField]
    private Transform buttonContainer;

    [SerializeField]
    private Button closeButton;

    [SerializeField]
    private Toggle doNotShowToggle;

    /// <summary>
    /// A message the user marked with the toggle stays dismissed; the key is the message text, so
    /// this runs at Start, after CreateNew has set the message, not while the prefab is instantiated.
    /// </summary>
    private void Start()
    {
        if (PlayerPrefs.GetInt("PopUp_Message_" + messageText.text, 0) > 0)
        {
            Close();
            return;
        }
        // Listener is added once, at Start.
        closeButton?.onClick.AddListener(Close);
    }

    public DialogPopUp SetWidth(float width)
    {
        // sizeDelta equals the width only when the horizontal anchors coincide; with stretched
        // anchors it is added to the anchored span instead. The height is kept.
        RectTransform rt = (transform as RectTransform);
        rt.sizeDelta = new Vector2(width, rt.sizeDelta.y);
        return this;
    }

    public DialogPopUp SetHeight(float height)
    {
        RectTransform rt = (transform as RectTransform);
        rt.sizeDelta = new Vector2(rt.sizeDelta.x, height);
        return this;
    }

    /// <summary>
    /// Centres the button row horizontally in the dialog.
    /// </summary>
    public DialogPopUp CenterButtons()
    {
        // Anchors and pivot move to the horizontal middle and the x offset is cleared, so the row
        // stays centred whatever its width. The vertical anchors, pivot and offset are left as
        // they are.
        RectTransform rt = (buttonContainer as RectTransform);
        rt.anchorMin = new Vector2(0.5f, rt.anchorMin.y);
        rt.anchorMax = new Vector2(0.5f, rt.anchorMax.y);
        rt.pivot = new Vector2(0.5f, rt.pivot.y);
        rt.anchoredPosition = new Vector2(0f, rt.anchoredPosition.y);
        return this;
    }

    public DialogPopUp HideCloseButton()
    {
        closeButton.gameObject.SetActive(false);
        return this;
    }

    public DialogPopUp SetMessage(string message)
    {
        messageText.text = message;
        return this;
    }

    public DialogPopUp SetHeader(string message)
    {
        headerText.text = message;
        return this;
    }

    public void Close()
    {
        if (doNotShowToggle.isOn)
        {
            // The key is the message text itself, so every dialog showing the same message shares
            // one do-not-show setting.
            PlayerPrefs.SetInt("PopUp_Message_" + messageText.text, 1);
        }
        Destroy(gameObject);
    }

    public DialogPopUp AddClose(string buttonText = "Close") => AddButton(Close, buttonText, true);

    public DialogPopUp AddButton( Action action, string buttonText, bool closeAfterAction = true )
    {
        // The clone is named after its label, so HideButton can later find it by that text among
        // the container's direct children.
        Button button = Instantiate(buttonPrefab, buttonContainer);
        button.name = buttonText;

        if ( action != null )
        {
            button.onClick.AddListener(() => {
                action();
            });
        }

        // Listeners run in the order they were added, so the caller's action runs before the
        // dialog is destroyed.
        if (closeAfterAction)
        {
            button.onClick.AddListener(() => {
                Close();
            });
        }

        button.GetComponentInChildren<TextMeshProUGUI>().text = buttonText;
        return this;
    }

    public DialogPopUp HideButton(string buttonText)
    {
        // Finds the button by the name AddButton gave it. Removing its listeners as well as hiding
        // it keeps the button inert even if it is shown again.
        Button button = buttonContainer.Find(buttonText).GetComponent<Button>();
        button.onClick.RemoveAllListeners();
        button.gameObject.SetActive(false);
        return this;
    }
    public DialogPopUp AddCloseButton(string label = "")
    {
        if (label == "")
        {
            AddButton(Close, "Close", true);
        }
        else
        {
            AddButton(Close, label, true);
        }
        return this;
    }


    public DialogPopUp HideDoNotShow()
    {
        doNotShowToggle.transform.parent.gameObject.SetActive(false);
        return this;
    }

    public static DialogPopUp CreateNew(string strMessage, string strHeader = "", string prefabName = "DialogPopup")
    {
        // The prefab is loaded by name from a Resources folder and parented to the canvas that
        // GetCanvas returns. Scale and local position are reset because SetParent keeps the world
        // transform.
        GameObject newPopUp = Instantiate(Resources.Load<DialogPopUp>(prefabName).gameObject);
        newPopUp.transform.SetParent(GetCanvas());
        RectTransform rTransform = (newPopUp.transform as RectTransform);
        rTransform.localScale = Vector3.one;
        rTransform.localPosition = Vector3.zero;
        DialogPopUp dialog = newPopUp.GetComponent<DialogPopUp>();
        dialog.SetMessage(strMessage);
        dialog.SetHeader(strHeader);
        return dialog;
    }

    /// <summary>
    /// The new lift plan dialog: its prefab holds the plan's name, description and customer
    /// fields, which hand them to CreateLiftPlanManager. Opening it tells the load dialog to close.
    /// </summary>
    public static DialogPopUp CreateNewLiftPlanPopup(string strMessage, string strHeader = "")
    {
        DialogPopUp dialog = CreateNew(strMessage, strHeader, "CreateNewLiftPlanPopup");
        dialog.gameObject.AddComponent<CreateNewLiftPlanPopUp>();
        // "Create" hands the fields to the manager, which checks the name against the plans on the server.
        NewLiftPlanMenu menu = dialog.GetComponent<NewLiftPlanMenu>();
        // Menu and manager are looked up once, when the dialog is built, and captured by the
        // Create button. Because closeAfterAction defaults to true, the button also closes the
        // dialog after the two manager calls.
        CreateLiftPlanManager manager = FindObjectOfType<CreateLiftPlanManager>();
        return dialog.AddButton(() =>
        {
            manager.StoreNewLiftPlanInfo(menu.GetLiftPlanName(), menu.GetLiftPlanDescription(), menu.GetLiftPlanCustomer());
            manager.CheckForDuplicateLifePlanName();
        }, "Create");
    }
    public DialogPopUp CloseWhen(Func<bool> condition)
    {
        // The coroutine runs on this dialog, so destroying the dialog any other way also ends the
        // wait. WaitUntil checks the condition once per frame.
        StartCoroutine(WaitToCloseUntil(condition));
        return this;
    }

    private IEnumerator WaitToCloseUntil(Func<bool> condition)
    {
        yield return new WaitUntil(condition);
        Close();
    }
}
