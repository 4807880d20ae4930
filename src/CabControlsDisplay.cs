/*
 * Shows or hides a joystick controls panel each time the MenuToggle input action fires, by fading
 * its CanvasGroup and taking it in or out of layout. The input actions are created once in Awake.
 * They are subscribed and enabled in OnEnable, which also sets alpha to zero, so the panel starts
 * hidden each time it is enabled.
 */
using System.Collections;
using GalraTix;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public class CabControlsDisplay : JoystickControlsDisplay
{
    LayoutElement layoutElement;
    bool toggling = false;

    JoystickInputActions inputActions;

    private void Awake()
    {
        inputActions = new JoystickInputActions();
    }

    private void OnEnable()
    {
        base.OnEnable();
        inputActions.CraneJoystick.MenuToggle.performed += ToggleMenu;
        inputActions.CraneJoystick.MenuToggle.Enable();

        cg = GetComponent<CanvasGroup>();
        layoutElement = GetComponent<LayoutElement>();
        cg.alpha = 0;
    }

    private void OnDisable()
    {
        base.OnDisable();
        inputActions.CraneJoystick.MenuToggle.performed -= ToggleMenu;
        inputActions.CraneJoystick.MenuToggle.Disable();
    }

    private void Update()
    {
    }

    #region Show/hide menu
    private void ToggleMenu(UnityEngine.InputSystem.InputAction.CallbackContext context)
    {
        StartCoroutine(ToggleOverTime());
    }

    IEnumerator ToggleOverTime()
    {
        // While a fade coroutine runs, further presses are dropped, so two fades never act on the
        // alpha at once.
        if (toggling) { yield break; }

        toggling = true;

        // Shows only when fully transparent and a joystick is assigned. Any other state, including
        // a partly faded panel, takes the hide branch.
        if(cg.alpha == 0 && joystickData.joystick != VRJoystick.NONE)
        {
            // Layout is restored before fading in, so the panel has its slot while it becomes
            // visible.
            layoutElement.ignoreLayout = false;
            yield return FadeIn();
        }
        else
        {
            yield return FadeOut();
            // Layout is dropped only after the fade out finishes, so the panel keeps its space
            // while it is still visible.
            layoutElement.ignoreLayout = true;
        }

        toggling = false;
    }
    #endregion
}
