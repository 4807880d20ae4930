/*
 * Logs the object's name, game time and call stack whenever Unity disables this component.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class DebugOnDisable : MonoBehaviour
{
    void OnDisable()
    {
        Debug.Log(string.Format("GameObject {0} was disabled at {1}", gameObject.name, Time.time));
        LogCallStack();
    }

    void LogCallStack()
    {
        Debug.Log(new StackTrace().ToString());
    }
}
