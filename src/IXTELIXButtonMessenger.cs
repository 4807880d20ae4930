/*
 * Hooks a UI Button's click to SendMessage calls on a target object. Each call carries at most one
 * typed parameter, picked by the first bSend flag that is set. If target is unassigned, it is
 * found by name on the first press and then kept. With no flag set, each name in functionNames
 * receives this GameObject first, and functionName receives it last.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IXTELIXButtonMessenger : MonoBehaviour
{
    public GameObject target;
    public string targetName;
    public string functionName;

    private Button button;

    [Header("Send a parameter")] public bool bSendInt;
    public int intValue;
    public bool bSendFloat;
    public float floatValue;
    public bool bSendString;
    public string stringValue;
    public bool bSendBool;
    public bool boolValue;
    public bool bSendGameObject;
    public GameObject gameObjectValue;
    private bool pressAfterInvoke;

    // Use this for initialization
    private void Awake()
    {
        // This needs a Button on the same object. The listener is added once in Awake, and
        // OnButtonPress can also be called directly from elsewhere.
        button = GetComponent<Button>();
        button.onClick.AddListener(OnButtonPress);
    }

    public void OnButtonPress()
    {
        if (target == null)
        {
            target = GameObject.Find(targetName);
        }

        SendMessage();
    }

    private void SendMessage()
    {
        // Flags are checked in the order int, float, string, bool, GameObject, and only the first
        // true one is used.
        if (bSendInt)
        {
            target.SendMessage(functionName, intValue, SendMessageOptions.DontRequireReceiver);
        }
        else if (bSendFloat)
        {
            target.SendMessage(functionName, floatValue, SendMessageOptions.DontRequireReceiver);
        }
        else if (bSendString)
        {
            // An empty stringValue is replaced with this object's name and stored, so the name is
            // used for every later press.
            stringValue = string.IsNullOrEmpty(stringValue) ? this.name : stringValue;
            target.SendMessage(functionName, stringValue, SendMessageOptions.DontRequireReceiver);
        }
        else if (bSendBool)
        {
            target.SendMessage(functionName, boolValue, SendMessageOptions.DontRequireReceiver);
        }
        else if (bSendGameObject)
        {
            target.SendMessage(functionName, gameObjectValue, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            // Here the list is sent before functionName; the mouse-click messenger sends
            // functionName first.
            for (int i = 0; i < functionNames.Count; i++)
            {
                target.SendMessage(this.functionNames[i], gameObject, SendMessageOptions.DontRequireReceiver);
            }

            target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }

    public List<string> functionNames = new List<string>();
}
