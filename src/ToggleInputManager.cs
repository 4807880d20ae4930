/*
 * While enabled, keeps only the InputManager on this GameObject running and disables every other
 * one found in the scene. On disable, it turns the others back on and switches its own off. The
 * list is rebuilt on each enable, so managers created later are left untouched.
 */
using NovaSamples.UIControls;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


/// <summary>
/// Makes sure one and only one inputmanager runs at a time
/// </summary>
public class ToggleInputManager : MonoBehaviour
{
    List<InputManager> inputManagers = new List<InputManager>();
    InputManager inputManager;
    private void OnEnable()
    {
        inputManagers = FindObjectsOfType<InputManager>().ToList();
        inputManager = inputManagers.FirstOrDefault(x=> x.gameObject == gameObject);
        ToggleOtherInputOff();
    }

    private void OnDisable()
    {
        ToggleOtherInputOn();
    }

    void ToggleOtherInputOff()
    {
        foreach(var input in inputManagers)
        {
            if(input.gameObject != gameObject)
            {
                input.enabled = false;
            }
            else
            {
                input.enabled = true;
            }
        }
    }

    void ToggleOtherInputOn()
    {
        foreach (var input in inputManagers)
        {
            if (input.gameObject != gameObject)
            {
                input.enabled = true;
            }
            else
            {
                // This object's own manager always ends disabled, whatever its state was before
                // enable.
                input.enabled = false;
            }
        }
    }
}
