/*
 * Blinks a UI Image when the joystick bound to this component's slot is used: past a
 * stick-deflection threshold in axis mode, or on a press of one chosen button. Awake creates and
 * enables a private input-action set and listens to two static events, one raised when a joystick
 * is assigned to a slot and one when crane controls load; both lead into JoystickAssigned, which
 * moves the DoBlink or DoBlinkButton handler from the previously tracked joystick's action to the
 * new one. Input callbacks start the Blink coroutine, and the isBlinking flag keeps it to one run
 * at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

namespace GalraTix
{
    public class InputIndicator : MonoBehaviour
    {
        //references
        [SerializeField]
        VRJoystickSlot joystickSlot = 0;
	    /// <summary>
	    /// Joystick whose action currently carries this component's handler; JoystickAssigned reads
	    /// it to detach before overwriting it.
	    /// </summary>
	    VRJoystick currentJoystick = 0;

        //enums and structs
        enum ButtonNumber
        {
            /// <summary>
            /// NONE selects axis mode: the indicator follows the joystick's stick action instead of
            /// any button.
            /// </summary>
            NONE,
            Button1,
            Button2,
            Button3
        }
        [SerializeField]
        ButtonNumber buttonNumber = 0;
        //variables
        JoystickInputActions joystickActions;

        /// <summary>
        /// Image whose colour is flashed; Reset fills it from the same GameObject when left empty.
        /// </summary>
        [SerializeField]
        Image indicator;
        /// <summary>
        /// Opaque blue shown during the on half of each blink; offColor is fully transparent, so
        /// the image is invisible between blinks.
        /// </summary>
        Color onColor = new Color32(0, 104, 184, 255);
        Color offColor = Color.clear;
	    /// <summary>
	    /// Minimum stick deflection, as vector length, that counts as movement in axis mode.
	    /// </summary>
	    float blinkThreshold = 0.25f;
        /// <summary>
        /// True while a Blink coroutine runs; later triggers are dropped until it ends.
        /// </summary>
        bool isBlinking = false;
        /// <summary>
        /// Unity calls Reset in the editor when the component is added or reset, so an Image on the
        /// same GameObject is picked up without manual wiring.
        /// </summary>
        void Reset()
        {
            if (indicator == null)
            {
                indicator = GetComponent<Image>();
            }
        }

        void Awake()
        {
            if (joystickActions == null)
            {
                joystickActions = new JoystickInputActions();
            }
            // The actions must be enabled or their performed callbacks never fire.
            joystickActions.Enable();
            // These static events keep a reference to this component, so OnDestroy removes the
            // same handlers.
            JoystickConfigPanel.joyStickAssigned += JoystickAssigned;
            LVCraneControlManager.craneControlLoaded += JoystickLoaded;
        }

        void OnDestroy()
        {
            joystickActions?.Disable();
            JoystickConfigPanel.joyStickAssigned -= JoystickAssigned;
            LVCraneControlManager.craneControlLoaded -= JoystickLoaded;
        }

        void OnEnable()
        {
            // Deactivating the GameObject stops its coroutines, so a blink cut short could leave
            // isBlinking true and the image lit; re-enabling clears both.
            isBlinking = false;
            indicator.color = offColor;
        }

        /// <summary>
        /// Picks this slot's entry from parameter.joysticks, with slot value N reading element N-1
        /// (value 2 reads index 1), so the slot's numeric value must be at least 1 and no larger
        /// than the list length.
        /// </summary>
        void JoystickLoaded(CraneControlsParameter parameter, int craneID)
        {
            JoystickAssigned(joystickSlot,parameter.joysticks[(int)joystickSlot - 1].joystick);
        }

        /// <summary>
        /// Returns at once for other slots, then detaches the handler from currentJoystick before
        /// overwriting it and attaching to the new joystick; in the other order the old joystick's
        /// action would keep blinking this indicator. Removing a handler that was never attached
        /// does nothing, so the first call, before any joystick has been tracked, is harmless.
        /// </summary>
        void JoystickAssigned(VRJoystickSlot slot, VRJoystick joystick)
        {
            if(slot != joystickSlot)
                return;
            // buttonNumber must stay the same between assignments, because both the detach and the
            // attach branch on its current value.
            if(buttonNumber == ButtonNumber.NONE)
            {
            UnSubscribeToAxisEvent(currentJoystick);
            }
            else
            {
            UnSubscribeToButtonEvent(currentJoystick);
            
            }
            currentJoystick = joystick;
            if(buttonNumber == ButtonNumber.NONE)
            {
            SubscribeToAxisEvent(currentJoystick);
            }
            else 
            {
                SubscribeToButtonEvent(currentJoystick);
            }
        }

        /// <summary>
        /// Attaches DoBlink to the stick action matching the joystick; a value outside JOYSTICK_1
        /// to JOYSTICK_6 matches no case and attaches nothing.
        /// </summary>
        void SubscribeToAxisEvent(VRJoystick joystick)
        {
            switch (joystick)
            {
                case VRJoystick.JOYSTICK_1:
                    joystickActions.CraneJoystick.Joystick1.performed += DoBlink;
                    break;
                case VRJoystick.JOYSTICK_2:
                    joystickActions.CraneJoystick.Joystick2.performed += DoBlink;
                    break;
                case VRJoystick.JOYSTICK_3:
                    joystickActions.CraneJoystick.Joystick3.performed += DoBlink;
                    break;
                case VRJoystick.JOYSTICK_4:
                    joystickActions.CraneJoystick.Joystick4.performed += DoBlink;
                    break;
                case VRJoystick.JOYSTICK_5:
                    joystickActions.CraneJoystick.Joystick5.performed += DoBlink;
                    break;
                case VRJoystick.JOYSTICK_6:
                    joystickActions.CraneJoystick.Joystick6.performed += DoBlink;
                    break;
            }
        }
        /// <summary>
        /// Mirror of SubscribeToAxisEvent, removing DoBlink from the same action it would have been
        /// added to.
        /// </summary>
        void UnSubscribeToAxisEvent(VRJoystick joystick)
        {
            switch (joystick)
            {
                case VRJoystick.JOYSTICK_1:
                    joystickActions.CraneJoystick.Joystick1.performed -= DoBlink;
                    break;
                case VRJoystick.JOYSTICK_2:
                    joystickActions.CraneJoystick.Joystick2.performed -= DoBlink;
                    break;
                case VRJoystick.JOYSTICK_3:
                    joystickActions.CraneJoystick.Joystick3.performed -= DoBlink;
                    break;
                case VRJoystick.JOYSTICK_4:
                    joystickActions.CraneJoystick.Joystick4.performed -= DoBlink;
                    break;
                case VRJoystick.JOYSTICK_5:
                    joystickActions.CraneJoystick.Joystick5.performed -= DoBlink;
                    break;
                case VRJoystick.JOYSTICK_6:
                    joystickActions.CraneJoystick.Joystick6.performed -= DoBlink;
                    break;
            }
        }
        /// <summary>
        /// Attaches DoBlinkButton to one of three button actions of the given joystick, chosen by
        /// buttonNumber; NONE matches no branch, and JoystickAssigned sends NONE to axis mode
        /// anyway.
        /// </summary>
        void SubscribeToButtonEvent(VRJoystick joystick)
        {
            switch (joystick)
            {
                case VRJoystick.JOYSTICK_1:
                    if (buttonNumber == ButtonNumber.Button1)
                        joystickActions.CraneJoystick.Joy1Button1.performed += DoBlinkButton;
                    else if (buttonNumber == ButtonNumber.Button2)
                        joystickActions.CraneJoystick.Joy1Button2.performed += DoBlinkButton;
                    else if (buttonNumber == ButtonNumber.Button3)
                        joystickActions.CraneJoystick.Joy1Button3.performed += DoBlinkButton;
                    break;
                case VRJoystick.JOYSTICK_2:
                    if (buttonNumber == ButtonNumber.Button1)
                        joystickActions.CraneJoystick.Joy2Button1.performed += DoBlinkButton;
                    else if (buttonNumber == ButtonNumber.Button2)
                        joystickActions.CraneJoystick.Joy2Button2.performed += DoBlinkButton;
                    else if (buttonNumber == ButtonNumber.Button3)
                        joystickActions.CraneJoystick.Joy2Button3.performed += DoBlinkButton;
                    break;
                case VRJoystick.JOYSTICK_3:
                    if (buttonNumber == ButtonNumber.Button1)
                        joystickActions.CraneJoystick.Joy3Button1.performed += DoBlinkButton;
                    else if (buttonNumber == ButtonNumber.Button2)
                        joystickActions.CraneJoystick.Joy3Button2.performed += DoBlinkButton;
                    else if (buttonNumber == ButtonNumber.Button3)
                        joystickActions.CraneJoystick.Joy3Button3.performed += DoBlinkButton;
                    break;
                case VRJoystick.JOYSTICK_4:
                    if (buttonNumber == ButtonNumber.Button1)
                        joystickActions.CraneJoystick.Joy4Button1.performed += DoBlinkButton;
                    else if (buttonNumber == ButtonNumber.Button2)
                        joystickActions.CraneJoystick.Joy4Button2.performed += DoBlinkButton;
                    else if (buttonNumber == ButtonNumber.Button3)
                        joystickActions.CraneJoystick.Joy4Button3.performed += DoBlinkButton;
                    break;
                case VRJoystick.JOYSTICK_5:
                    if (buttonNumber == ButtonNumber.Button1)
                        joystickActions.CraneJoystick.Joy5Button1.performed += DoBlinkButton;
                    else if (buttonNumber == ButtonNumber.Button2)
                        joystickActions.CraneJoystick.Joy5Button2.performed += DoBlinkButton;
                    else if (buttonNumber == ButtonNumber.Button3)
                        joystickActions.CraneJoystick.Joy5Button3.performed += DoBlinkButton;
                    break;
                case VRJoystick.JOYSTICK_6:
                    if (buttonNumber == ButtonNumber.Button1)
                        joystickActions.CraneJoystick.Joy6Button1.performed += DoBlinkButton;
                    else if (buttonNumber == ButtonNumber.Button2)
                        joystickActions.CraneJoystick.Joy6Button2.performed += DoBlinkButton;
                    else if (buttonNumber == ButtonNumber.Button3)
                        joystickActions.CraneJoystick.Joy6Button3.performed += DoBlinkButton;
                    break;
            }
        }
        /// <summary>
        /// Removes DoBlinkButton from the action SubscribeToButtonEvent picks for the same joystick
        /// and buttonNumber.
        /// </summary>
        void UnSubscribeToButtonEvent(VRJoystick joystick)
        {
            switch (joystick)
            {
                case VRJoystick.JOYSTICK_1:
                    if (buttonNumber == ButtonNumber.Button1)
                        joystickActions.CraneJoystick.Joy1Button1.performed -= DoBlinkButton;
                    else if (buttonNumber == ButtonNumber.Button2)
                        joystickActions.CraneJoystick.Joy1Button2.performed -= DoBlinkButton;
                    else if (buttonNumber == ButtonNumber.Button3)
                        joystickActions.CraneJoystick.Joy1Button3.performed -= DoBlinkButton;
                    break;
                case VRJoystick.JOYSTICK_2:
                    if (buttonNumber == ButtonNumber.Button1)
                        joystickActions.CraneJoystick.Joy2Button1.performed -= DoBlinkButton;
                    else if (buttonNumber == ButtonNumber.Button2)
                        joystickActions.CraneJoystick.Joy2Button2.performed -= DoBlinkButton;
                    else if (buttonNumber == ButtonNumber.Button3)
                        joystickActions.CraneJoystick.Joy2Button3.performed -= DoBlinkButton;
                    break;
                case VRJoystick.JOYSTICK_3:
                    if (buttonNumber == ButtonNumber.Button1)
                        joystickActions.CraneJoystick.Joy3Button1.performed -= DoBlinkButton;
                    else if (buttonNumber == ButtonNumber.Button2)
                        joystickActions.CraneJoystick.Joy3Button2.performed -= DoBlinkButton;
                    else if (buttonNumber == ButtonNumber.Button3)
                        joystickActions.CraneJoystick.Joy3Button3.performed -= DoBlinkButton;
                    break;
                case VRJoystick.JOYSTICK_4:
                    if (buttonNumber == ButtonNumber.Button1)
                        joystickActions.CraneJoystick.Joy4Button1.performed -= DoBlinkButton;
                    else if (buttonNumber == ButtonNumber.Button2)
                        joystickActions.CraneJoystick.Joy4Button2.performed -= DoBlinkButton;
                    else if (buttonNumber == ButtonNumber.Button3)
                        joystickActions.CraneJoystick.Joy4Button3.performed -= DoBlinkButton;
                    break;
                case VRJoystick.JOYSTICK_5:
                    if (buttonNumber == ButtonNumber.Button1)
                        joystickActions.CraneJoystick.Joy5Button1.performed -= DoBlinkButton;
                    else if (buttonNumber == ButtonNumber.Button2)
                        joystickActions.CraneJoystick.Joy5Button2.performed -= DoBlinkButton;
                    else if (buttonNumber == ButtonNumber.Button3)
                        joystickActions.CraneJoystick.Joy5Button3.performed -= DoBlinkButton;
                    break;
                case VRJoystick.JOYSTICK_6:
                    if (buttonNumber == ButtonNumber.Button1)
                        joystickActions.CraneJoystick.Joy6Button1.performed -= DoBlinkButton;
                    else if (buttonNumber == ButtonNumber.Button2)
                        joystickActions.CraneJoystick.Joy6Button2.performed -= DoBlinkButton;
                    else if (buttonNumber == ButtonNumber.Button3)
                        joystickActions.CraneJoystick.Joy6Button3.performed -= DoBlinkButton;
                    break;
            }
        }

        void DoBlink(InputAction.CallbackContext context)
        {
            // Unity cannot start a coroutine on an inactive GameObject, so callbacks arriving
            // while it is hidden are skipped.
            if (!gameObject.activeInHierarchy)
                return;
            // Stick vector length is compared with blinkThreshold: (0.1, 0.2) gives about 0.22 and
            // is ignored, while (0.2, 0.2) gives about 0.28 and blinks.
            if (context.ReadValue<Vector2>().magnitude < blinkThreshold)
                return;
            if (indicator != null)
            {
                StartCoroutine(Blink());
            }
        }
        void DoBlinkButton(InputAction.CallbackContext context)
        {
            if (!gameObject.activeInHierarchy)
                return;
            // Skips callbacks whose value does not read as pressed, so only a press starts a
            // blink.
            if(!context.ReadValueAsButton())
                return ;
            if (indicator != null)
            {
                StartCoroutine(Blink());
            }
        }

        /// <summary>
        /// Flashes on and off twice, 0.15 s per half, about 0.6 s in all; a call made while a blink
        /// is running exits at once rather than restarting it.
        /// </summary>
        System.Collections.IEnumerator Blink()
        {
            if (isBlinking)
                yield break;
            isBlinking = true;
            for (int i = 0; i < 2; i++)
            {
                indicator.color = onColor;
                yield return new WaitForSeconds(0.15f);
                indicator.color = offColor;
                yield return new WaitForSeconds(0.15f);
            }
            isBlinking = false;
        }
    }

}
