/*
 * Loading dialog built from a Resources prefab. CreateNew shows it with its loading effect running
 * and sets the runtime scene's BlockRuntimeSceneInput flag. Close, or the static CloseNow, clears
 * that flag before the popup closes through PopUpBase. Buttons are optional and chainable.
 */
using NovaEditors;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using RuntimeScene;

public class LoadingPopup : PopUpBase
{
    [SerializeField]
    protected Button buttonPrefab;

    [SerializeField]
    protected TextMeshProUGUI messageText;
    
    [SerializeField]
    protected Transform buttonContainer;

    [SerializeField]
    private IXTELIXLoadingEffect LoadingEffect;
    [SerializeField] private CanvasGroup CanvasGroup;
    
    public LoadingPopup SetMessage(string message)
    {
        messageText.text = message;
        return this;
    }

    public LoadingPopup AddButton(Action action, string buttonText)
    {
        Button button = Instantiate(buttonPrefab, buttonContainer);
        // The container is shown only here, so a popup without buttons keeps it in the state the
        // prefab gives it.
        buttonContainer.gameObject.SetActive(true);
        // On click the given action runs first, then the popup closes.
        button.onClick.AddListener(() => {
            action();
        });
        button.onClick.AddListener(() => {
            Close();
        });
        button.GetComponentInChildren<TextMeshProUGUI>().text = buttonText;
        return this;
    }

    public LoadingPopup AddCloseButton(string label = "")
    {
        if (label == "")
        {
            AddButton(Close, "Close");
        }
        else
        {
            AddButton(Close, label);
        }
        return this;
    }
    public LoadingPopup AddCloseButton(Action action, string label = "")
    {
        // The caller's action gets Close appended, so a click runs the action and then closes the
        // popup.
        action += Close;
        if (label == "")
        {
            AddButton(action, "Close");
        }
        else
        {
            AddButton(action, label);
        }
        return this;
    }

    public LoadingPopup SetInteractable(bool isInteractable)
    {
        CanvasGroup.interactable = isInteractable;
        return this;
    }

    public LoadingPopup BlockRayCast(bool blocksRaycast = true)
    {
        CanvasGroup.blocksRaycasts = blocksRaycast;
        return this;
    }

    public static void CloseNow()
    {
        // The input flag is cleared even when no LoadingPopup exists. Only the first one found is
        // closed.
        IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = false;
        FindObjectOfType<LoadingPopup>()?.Close();
    }
    public override void Close()
    {
        IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = false;
        base.Close();
    }
    
    public static LoadingPopup CreateNew(string message)
    {
        // SetParent keeps the world transform, so scale and local position are reset to full size
        // at the canvas origin. Alpha is set to 1 so the popup is visible whatever value the
        // prefab's CanvasGroup holds.
        GameObject newPopUp = Instantiate(Resources.Load<LoadingPopup>("LoadingPopup").gameObject);
        newPopUp.transform.SetParent(GetCanvas());
        RectTransform rTransform = (newPopUp.transform as RectTransform);
        rTransform.localScale = Vector3.one;
        rTransform.localPosition = Vector3.zero;
        LoadingPopup dialog = newPopUp.GetComponent<LoadingPopup>();
        dialog.SetMessage(message);
        dialog.LoadingEffect.SetLoader(true);
        dialog.CanvasGroup.alpha = 1.0f;
        IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = true;
        return dialog;
    }
    
}
