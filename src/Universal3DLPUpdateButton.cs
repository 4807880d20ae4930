/*
 * Clicking the attached button asks the active dialog menu, if any, to run SendServerUpdates
 * through Unity SendMessage, without error when nothing receives it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Universal3DLPUpdateButton : MonoBehaviour
{
    private Button button;

    private void Awake()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(OnButtonPress);
    }

    public void OnButtonPress()
    {
        SendMessage();
    }

    private void SendMessage()
    {
        if (IXTELIXSingleton<IXTELIXSceneManager>.Instance.ActiveDialog.activeMenu != null)
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.ActiveDialog.activeMenu.SendMessage("SendServerUpdates", IXTELIXSingleton<IXTELIXSceneManager>.Instance.ActiveDialog.activeMenu, SendMessageOptions.DontRequireReceiver);
    }
}
