/*
 * Mirrors operator input on the cab model by tilting six joystick transforms and turning eighteen
 * switch transforms, and shows or hides them to match the configured joystick counts. CabAdded
 * must be called to bind a cab: it looks up the pieces by exact name, finds the crane's
 * LVCraneController and subscribes MoveJoystick and MoveButton to its events. Enabling and
 * disabling attach and detach those handlers and the configuration listeners, which act only for
 * this component's craneID.
 */
using System;
using UnityEngine;

namespace GalraTix
{
    public class CabJoystickMovement : MonoBehaviour
    {
        /// <summary>
        /// Left joysticks 1 to 3 fill slots 0 to 2 and right joysticks 1 to 3 fill slots 3 to 5; a
        /// slot stays null when the cab has no piece with that name.
        /// </summary>
        private Transform[] joysticks = new Transform[6];
        /// <summary>
        /// Tilt in degrees at an input of 1 on either axis.
        /// </summary>
        private float joystickMaxAngle = 20f;

        /// <summary>
        /// Three switches per joystick, in the same order as the joysticks, so switch s of joystick
        /// slot j sits at index j * 3 + s.
        /// </summary>
        private Transform[] buttons = new Transform[18];
        /// <summary>
        /// Angle in degrees a switch turns at a value of 1, or when its toggle is on.
        /// </summary>
        private float buttonRotation = 15f;

        private JoystickInputActions joystickActions;
        private LVCraneController controller;
        private int craneID;

        private void OnEnable()
        {
            joystickActions = new JoystickInputActions();
            joystickActions.Enable();

            JoystickConfigPanel.joystickCountChanged += ConfigureJoysticks;
            LVCraneControlManager.craneControlLoaded += ConfigLoaded;
            // controller is null on the first enable, before CabAdded runs; on later enables the
            // handlers are removed before being added, so re-enabling doesn't add another copy.
            if (controller != null)
            {
                controller.joystickMovement -= MoveJoystick;
                controller.buttonMovement -= MoveButton;
                controller.joystickMovement += MoveJoystick;
                controller.buttonMovement += MoveButton;
            }
        }

        private void OnDisable()
        {
            joystickActions.Disable();
            if (controller != null)
            {
                controller.joystickMovement -= MoveJoystick;
                controller.buttonMovement -= MoveButton;
            }
            JoystickConfigPanel.joystickCountChanged -= ConfigureJoysticks;
            LVCraneControlManager.craneControlLoaded -= ConfigLoaded;
        }

        public void CabAdded(GameObject cabObject, int craneID)
        {
            this.craneID = craneID;
            FindJoysticks(cabObject);
            FindButtons(cabObject);
            // CabAdded expects the crane's level object to exist with an LVCraneController on its
            // parent, since controller is used at once without a null check.
            controller = Utilities.GetLevelObjOnCrane(craneID, 1)?.transform.parent.GetComponent<LVCraneController>();
            controller.joystickMovement += MoveJoystick;
            controller.buttonMovement += MoveButton;
        }

        private void FindJoysticks(GameObject cabObject)
        {
            // Includes inactive children, so pieces hidden by ConfigureJoysticks are still found;
            // names must match exactly, and if a name repeats, the last one visited wins.
            Transform[] joystickTransform = cabObject.GetComponentsInChildren<Transform>(true);
            foreach (Transform currentTransform in joystickTransform)
            {
                if (currentTransform.name.Equals("LJoy1"))
                {
                    joysticks[0] = currentTransform;
                }
                else if (currentTransform.name.Equals("LJoy2"))
                {
                    joysticks[1] = currentTransform;
                }
                else if (currentTransform.name.Equals("LJoy3"))
                {
                    joysticks[2] = currentTransform;
                }
                else if (currentTransform.name.Equals("RJoy1"))
                {
                    joysticks[3] = currentTransform;
                }
                else if (currentTransform.name.Equals("RJoy2"))
                {
                    joysticks[4] = currentTransform;
                }
                else if (currentTransform.name.Equals("RJoy3"))
                {
                    joysticks[5] = currentTransform;
                }
            }
        }

        private void FindButtons(GameObject cabObject)
        {
            Transform[] transformsInCab = cabObject.GetComponentsInChildren<Transform>(true);
            foreach (Transform currentTransform in transformsInCab)
            {
                // Only switch-named transforms go through the exact-name chain below.
                if (currentTransform.name.Contains("Switch"))
                {
                    if (currentTransform.name.Equals("LJoy1Switch1"))
                    {
                        buttons[0] = currentTransform;
                    }
                    else if (currentTransform.name.Equals("LJoy1Switch2"))
                    {
                        buttons[1] = currentTransform;
                    }
                    else if (currentTransform.name.Equals("LJoy1Switch3"))
                    {
                        buttons[2] = currentTransform;
                    }
                    else if (currentTransform.name.Equals("LJoy2Switch01"))
                    {
                        buttons[3] = currentTransform;
                    }
                    else if (currentTransform.name.Equals("LJoy2Switch02"))
                    {
                        buttons[4] = currentTransform;
                    }
                    else if (currentTransform.name.Equals("LJoy2Switch03"))
                    {
                        buttons[5] = currentTransform;
                    }
                    else if (currentTransform.name.Equals("LJoy3Switch1"))
                    {
                        buttons[6] = currentTransform;
                    }
                    else if (currentTransform.name.Equals("LJoy3Switch2"))
                    {
                        buttons[7] = currentTransform;
                    }
                    else if (currentTransform.name.Equals("LJoy3Switch3"))
                    {
                        buttons[8] = currentTransform;
                    }
                    else if (currentTransform.name.Equals("RJoy1Switch1"))
                    {
                        buttons[9] = currentTransform;
                    }
                    else if (currentTransform.name.Equals("RJoy1Switch2"))
                    {
                        buttons[10] = currentTransform;
                    }
                    else if (currentTransform.name.Equals("RJoy1Switch3"))
                    {
                        buttons[11] = currentTransform;
                    }
                    else if (currentTransform.name.Equals("RJoy2Switch1"))
                    {
                        buttons[12] = currentTransform;
                    }
                    else if (currentTransform.name.Equals("RJoy2Switch2"))
                    {
                        buttons[13] = currentTransform;
                    }
                    else if (currentTransform.name.Equals("RJoy2Switch3"))
                    {
                        buttons[14] = currentTransform;
                    }
                    else if (currentTransform.name.Equals("RJoy3Switch1"))
                    {
                        buttons[15] = currentTransform;
                    }
                    else if (currentTransform.name.Equals("RJoy3Switch2"))
                    {
                        buttons[16] = currentTransform;
                    }
                    else if (currentTransform.name.Equals("RJoy3Switch3"))
                    {
                        buttons[17] = currentTransform;
                    }
                }
            }
        }

        private void MoveButton(VRJoystickSlot slot, VRButtonActions buttonAction, int button, float value)
        {
            // A slot value of 1 maps to the first row of three switches, and button picks 0 to 2
            // within the row. For example, slot value 2 with button 1 gives index 4,
            // LJoy2Switch02. The combined index must land in 0 to 17.
            int buttonIndex = (((int)slot - 1) * 3) + button;
            if(buttons[buttonIndex] == null)
            {
                return;
            }

            if (buttonAction == VRButtonActions.TOGGLE_VERTICAL_ALT || buttonAction == VRButtonActions.TOGGLE_HORIZONTAL_ALT)
            {
                // Toggles act only on a full press. The switch then shows the joystick's stored
                // alt state rather than the press itself, turning to buttonRotation when the state
                // is on and back to 0 when it is off.
                if(value < 1)
                {
                    return;
                }
                // The state is read from the active crane controller's joystick in that slot, not
                // from the controller bound in CabAdded; if that slot has no joystick, the switch
                // stays as it is.
                if(!LVCraneController.GetActiveCraneController().TryGetJoystick(slot, out LVCraneController.Joystick currentJoystick))
                {
                    return;
                }
                Vector3 buttonAngles = buttons[buttonIndex].transform.localEulerAngles;
                if (buttonAction == VRButtonActions.TOGGLE_VERTICAL_ALT)
                {
                    buttonAngles.z = currentJoystick.useVerticalAlt ? buttonRotation : 0f;
                }
                else
                {
                    buttonAngles.z = currentJoystick.useHorizontalAlt ? buttonRotation : 0f;
                }
                buttons[buttonIndex].transform.localEulerAngles = buttonAngles;
                return;
            }
            Vector3 localEulerAngles = buttons[buttonIndex].transform.localEulerAngles;
            // Other actions follow value directly; for example, 0.5 turns the switch to 7.5
            // degrees. Only z changes.
            localEulerAngles.z = value * buttonRotation;
            buttons[buttonIndex].transform.localEulerAngles = localEulerAngles;
        }

        public void MoveJoystick(int joystickIndex, Vector2 joystickInputValue)
        {
            // Input arrives as a per-step amount and is turned back into a rate before it is
            // mapped to an angle: with a 0.02 step, 0.01 on x becomes 0.5 and tilts the joystick
            // -10 degrees about x.
            joystickInputValue /= Time.fixedDeltaTime;
            MoveJoystick(joysticks[joystickIndex], joystickInputValue);
        }

        private void MoveJoystick(Transform joystick, Vector2 joystickInputValue)
        {
            if (joystick == null)
            {
                return;
            }
            // Horizontal input tilts about local x and vertical input about local z, both negated.
            // y is reset to 0 each time, and angles are not clamped, so inputs beyond 1 tilt past
            // joystickMaxAngle.
            joystick.transform.localEulerAngles = new Vector3(
                -joystickInputValue.x * joystickMaxAngle,
                0,
                -joystickInputValue.y * joystickMaxAngle
                );
        }

        /// <summary>
        /// Applies the counts loaded with a crane's controls; ConfigureJoysticks filters by
        /// craneID.
        /// </summary>
        private void ConfigLoaded(CraneControlsParameter parameter, int craneID)
        {
            ConfigureJoysticks(parameter.numberLeftJoysticks, parameter.numberRightJoysticks, craneID);
        }

        private void ConfigureJoysticks(int countOnLeft, int countOnRight, int craneID)
        {
            if (craneID != this.craneID)
            {
                return;
            }
            // Slot n on a side shows only when that side's count is above n, so left 2 and right 0
            // show LJoy1 and LJoy2 and hide all right joysticks.
            joysticks[0]?.gameObject.SetActive(countOnLeft > 0);
            joysticks[1]?.gameObject.SetActive(countOnLeft > 1);
            joysticks[2]?.gameObject.SetActive(countOnLeft > 2);
            joysticks[3]?.gameObject.SetActive(countOnRight > 0);
            joysticks[4]?.gameObject.SetActive(countOnRight > 1);
            joysticks[5]?.gameObject.SetActive(countOnRight > 2);

            // Each joystick's three switches use the same test as their joystick, so left 2 and
            // right 0 show switches 0 to 5 and hide 6 to 17.
            buttons[0]?.gameObject.SetActive(countOnLeft > 0);
            buttons[1]?.gameObject.SetActive(countOnLeft > 0);
            buttons[2]?.gameObject.SetActive(countOnLeft > 0);
            buttons[3]?.gameObject.SetActive(countOnLeft > 1);
            buttons[4]?.gameObject.SetActive(countOnLeft > 1);
            buttons[5]?.gameObject.SetActive(countOnLeft > 1);
            buttons[6]?.gameObject.SetActive(countOnLeft > 2);
            buttons[7]?.gameObject.SetActive(countOnLeft > 2);
            buttons[8]?.gameObject.SetActive(countOnLeft > 2);
            buttons[9]?.gameObject.SetActive(countOnRight > 0);
            buttons[10]?.gameObject.SetActive(countOnRight > 0);
            buttons[11]?.gameObject.SetActive(countOnRight > 0);
            buttons[12]?.gameObject.SetActive(countOnRight > 1);
            buttons[13]?.gameObject.SetActive(countOnRight > 1);
            buttons[14]?.gameObject.SetActive(countOnRight > 1);
            buttons[15]?.gameObject.SetActive(countOnRight > 2);
            buttons[16]?.gameObject.SetActive(countOnRight > 2);
            buttons[17]?.gameObject.SetActive(countOnRight > 2);
        }
    }
}
