/*
 * A loading overlay that is shown and hidden by changing its CanvasGroup alpha. It has a message,
 * a loader effect and an optional cancel button. While it is open, runtime scene input is blocked
 * through A1ABHEventController. Opening does not set interactable or raycast blocking; callers set
 * these with SetInteractable and SetBlocksRayCast. Static helpers find a panel in the scene and
 * forward to it. CloseWhenDoneLoadingAssets polls AssetLoader and closes the panel when loading
 * ends or after ten seconds.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using UnityEngine.UI;

using TalraRix.Core;

[RequireComponent (typeof(CanvasGroup))]
public class LoadingPanel : MonoBehaviour
{

    TextMeshProUGUI LoadingText;
    IXTELIXLoadingEffect LoadingEffect;
    CanvasGroup CanvasGroup;
    Button cancelButton;
    TextMeshProUGUI cancelText;

    void Awake()
    {
        CanvasGroup      = GetComponent<CanvasGroup>();
        // The first TextMeshProUGUI found in the hierarchy is used as the message label.
        LoadingText      = GetComponentInChildren<TextMeshProUGUI>();
        LoadingEffect   = GetComponentInChildren<IXTELIXLoadingEffect>();
        cancelButton = GetComponentInChildren<Button>();
        // The cancel button is optional; its label is looked up only when the button exists, and
        // both are null-checked before use.
        if(cancelButton != null)
            cancelText = cancelButton.GetComponentInChildren<TextMeshProUGUI>();
        // The panel starts invisible and lets clicks pass through until it is opened.
        CanvasGroup.alpha = 0.0f;
        CanvasGroup.interactable = false;
        CanvasGroup.blocksRaycasts = false;
    }

    public void OpenLoadingPanel(string text= "Loading", bool showButton = true, string buttonText = "Cancel")
    {
        Debug.Log("Opening loading panel");
        // Reactivated first, because CloseLoadingPlanel(true) may have switched the GameObject
        // off.
        gameObject.SetActive(true);

        LoadingText.text = text;
        LoadingEffect.SetLoader(true);

        CanvasGroup.alpha               = 1.0f;
        A1ABHEventController.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = true;
        if (cancelButton != null)
        {
            cancelButton.gameObject.SetActive(showButton);
        }
        if (cancelText != null)
        {
            cancelText.text = buttonText;
        }
    }

    public void SetInteractable(bool isInteractable)
    {
        CanvasGroup.interactable = isInteractable;
    }
    public void SetBlocksRayCast(bool blocksRaycast)
    {
        CanvasGroup.blocksRaycasts = blocksRaycast;
    }

    public void UpdateText(string text)
    {
        LoadingText.text = text;
    }

    public void CloseLoadingPlanel(bool turnOff = true)
    {
        Debug.Log("Closing loading panel");
        LoadingEffect.SetLoader(false);
        CanvasGroup.alpha = 0.0f;
        // With turnOff false the object stays active and only becomes transparent. Deactivating
        // also halts any coroutines Unity is running on it.
        if(turnOff)
            gameObject.SetActive(false);
        SetBlocksRayCast(false);
        SetInteractable(false);
        A1ABHEventController.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = false;
    }
    /// <summary>
    /// StartCoroutine needs this GameObject to be active.
    /// </summary>
    public void CloseWhenDoneLoadingAssets(bool turnOff =true)
    {
        StartCoroutine(WaitUntilDoneLoadingAssets(turnOff));
    }

    public IEnumerator WaitUntilDoneLoadingAssets(bool turnOff = true)
    {
        float timer = 0f;
        // Waits for the pending URL count to reach zero, for at most 10 seconds of frame time; at
        // 60 fps that is about 600 frames.
        while(AssetLoader.Instance.GetLoadingUrlCount() != 0 && timer < 10f)
        {
            timer += Time.deltaTime;
            yield return null;

        }
        CloseLoadingPlanel(turnOff);
    }

    public static void OpenActiveLoadingPanel(string text = "Loading", bool showButton = true, string buttonText = "Cancel")
    {
        // FindObjectOfType returns only active objects, so a panel closed with turnOff true is not
        // found and the call does nothing.
        LoadingPanel loadingPanel = FindObjectOfType<LoadingPanel>();
        if (loadingPanel != null)
            loadingPanel.OpenLoadingPanel(text, showButton, buttonText);
    }

    public static void CloseActiveLoadingPanel(bool turnOff = true)
    {
        LoadingPanel loadingPanel = FindObjectOfType<LoadingPanel>();
        if (loadingPanel != null)
            loadingPanel.CloseLoadingPlanel(turnOff);
    }
}
