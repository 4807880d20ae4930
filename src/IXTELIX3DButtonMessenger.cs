/*
 * Turns a mouse click on this object's collider into Unity SendMessage calls on a target object.
 * The call carries at most one typed parameter, chosen by the first bSend flag that is set. If
 * target is unassigned, it is found by name on the first click and then kept. With no flag set,
 * this GameObject is sent to functionName and then to each name in functionNames.
 */
using System.Collections.Generic;
using UnityEngine;

public class IXTELIX3DButtonMessenger : MonoBehaviour
{
    public GameObject target;
    public string targetName;
    public string functionName;

    [Header("Send a parameter")]
    public bool bSendInt;
    public int intValue;
    public bool bSendFloat;
    public float floatValue;
    public bool bSendString;
    public string stringValue;
    public bool bSendBool;
    public bool boolValue;

    private void OnMouseDown()
    {
        if (target == null)
        {
            // GameObject.Find only returns active objects, and the result is cached in target, so
            // the lookup runs again only while nothing has been found.
            target = GameObject.Find(targetName);
        }

        SendMessage();
    }

    private void SendMessage()
    {
        // Flags are checked in the order int, float, string, bool, and only the first true one is
        // used, so setting several still sends one parameter.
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
            // An empty stringValue is replaced by this object's name and written back, so later
            // clicks reuse that name.
            stringValue = string.IsNullOrEmpty(stringValue) ? this.name : stringValue;
            target.SendMessage(functionName, stringValue, SendMessageOptions.DontRequireReceiver);
        }
        else if (bSendBool)
        {
            target.SendMessage(functionName, boolValue, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);

            for (int i = 0; i < this.functionNames.Count; i++)
            {
                target.SendMessage(this.functionNames[i], gameObject, SendMessageOptions.DontRequireReceiver);
            }

        }
    }

    public List<string> functionNames = new List<string>();

}
