/*
 * Sends stringValue to functionName on a target object when this object's UI Button is clicked. If
 * target is unassigned, it is found by name on the first click and then kept. No receiver is
 * required.
 */
using UnityEngine;
using UnityEngine.UI;

public class IXTELIXSelectJoystickConfig : MonoBehaviour
{
    public GameObject target;
    public string targetName;
    public string functionName;

    private Button button;

    [Header("Send a parameter")] public string stringValue;

    // Use this for initialization
    private void Awake()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(OnButtonPress);
    }
    private void OnButtonPress()
    {
        if (target == null)
        {
            // GameObject.Find returns only active objects. If it finds none, target stays null and
            // the next click searches again.
            target = GameObject.Find(targetName);
        }

        SendMessage();
    }

    private void SendMessage()
    {
        target.SendMessage(functionName, stringValue, SendMessageOptions.DontRequireReceiver);
    }
}
