/*
 * Each frame, an Enter key press triggers a simulated click on the Button on this GameObject,
 * which is fetched when the component is enabled.
 */
using UnityEngine;
using NovaSamples.UIControls;
using TalraRix.Utilities;
using UnityEngine.InputSystem;

public class ClickOnKeyboardEnter : MonoBehaviour
{
    Button myButton;

    private void OnEnable()
    {
        myButton = GetComponent<Button>();
    }

    private void OnDisable()
    {

    }

    private void Update()
    {
        if (InputUtils.GetKeyDown(Key.Enter))
        {
            // This only logs. The click below still fires, so every instance clicks its button on
            // one Enter press.
            CheckForMultipleClickOnKeyboardEnter();
            myButton.SimulateClick();
        }
    }

    void CheckForMultipleClickOnKeyboardEnter()
    {
        if (FindObjectsOfType<ClickOnKeyboardEnter>().Length > 1)
            Debug.LogError("There's more then one ClickOnKeyboardEnter script. Check and see which one is the priority when you press enter.");
    }
}
