/*
 * Makes a group of toggles behave like radio buttons and sends this toggle's new state to a target
 * by SendMessage.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class IXTELIXToggleMessenger : MonoBehaviour
{
    public GameObject target;
    public string targetName;
    public string functionName;
    Toggle toggle;
    [Header("Toggle List")]
    public List<Toggle> toggles;

    void Awake()
    {
        toggle = GetComponent<Toggle>();
        toggle.onValueChanged.AddListener(value => OnTogglePress(value));
    }

    void OnTogglePress(bool value)
    {
        if (target == null)
        {
            target = GameObject.Find(targetName);
        }
        //Turn off all other toggles
        for (int i = 0; i < toggles.Count; i++)
        {
            //Look for other toggles
            if (toggles[i] != toggle)
            {
                // Others are switched off without notification, so their onValueChanged listeners,
                // such as another messenger's, do not fire. This toggle's state is sent whether it
                // is on or off.
                toggles[i].SetIsOnWithoutNotify(false);
            }
        }


        target.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
    }
}
