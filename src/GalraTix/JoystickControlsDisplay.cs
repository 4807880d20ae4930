/*
 * Labels what one joystick slot does and fades the label panel with where the headset looks. Three
 * event sources feed it joystick data: assignment or change in JoystickConfigPanel, loaded
 * controls from LVCraneControlManager, and alternate-action toggles from LVCraneController. Each
 * one stores the slot's Joystick and schedules UpdateAtEndOfFrame. That coroutine writes the
 * labels with GetNiceName and shows or hides texts and arrows with ToggleVisibility. Update
 * measures the angle from the camera's forward to this object and starts fades through
 * LerpAlphaToValue. The waitingToUpdate and isFading flags let only one refresh and one fade run
 * at a time, and let OnEnable restart ones that were cut off.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace GalraTix
{
    [RequireComponent(typeof(CanvasGroup))]
    public class JoystickControlsDisplay : MonoBehaviour
    {
        /// <summary>
        /// Filters the incoming events; JoystickLoaded reads joysticks[slot - 1], so a slot value
        /// of 1 maps to array index 0.
        /// </summary>
        [SerializeField]
        protected VRJoystickSlot slot;

        [Header("Text Objects")]
        [SerializeField]
        protected TextMeshProUGUI vertUpText;
        [SerializeField]
        protected TextMeshProUGUI vertDownText;
        [SerializeField]
        protected TextMeshProUGUI horizLeftText;
        [SerializeField]
        protected TextMeshProUGUI horizRightText;
        [SerializeField]
        protected TextMeshProUGUI button1Text;
        [SerializeField]
        protected TextMeshProUGUI button2Text;
        [SerializeField]
        protected TextMeshProUGUI button3Text;

        [Header("Arrow UI")]
        [SerializeField]
        protected Sprite fourArrows;
        [SerializeField]
        protected Sprite twoArrows;
        [SerializeField]
        protected Image arrowsImage;
        [SerializeField]
        protected GameObject arrowsParent;

        /// <summary>
        /// Optional; when an arrow is set, its button text shows just the action name, otherwise
        /// the text gets a "Button n: " prefix.
        /// </summary>
        [Header("Arrow Objects")]
        [SerializeField]
        GameObject button1Arrow;
        [SerializeField]
        GameObject button2Arrow;
        [SerializeField]
        GameObject button3Arrow;

        [Header("View Settings")]
        [SerializeField]
        [Range(0f, 90f)]
        float targetAngle = 30;
        [SerializeField]
        [Range(1f, 30f)]
        float fadeSpeed = 5f;

        LVCraneController activeCraneController;

        Camera vrCamera;

        protected CanvasGroup cg;

        /// <summary>
        /// True while a fade coroutine runs; fadeTarget keeps its goal so OnEnable can resume it.
        /// </summary>
        bool isFading;
        float fadeTarget;
        /// <summary>
        /// True while a refresh waits for end of frame; it blocks duplicate refreshes and marks one
        /// to restart.
        /// </summary>
        bool waitingToUpdate;

        protected LVCraneController.Joystick joystickData;

        protected void OnEnable()
        {
            JoystickConfigPanel.joyStickAssigned += JoystickAssigned;
            JoystickConfigPanel.joystickChanged += JoystickAssigned;
            LVCraneControlManager.craneControlLoaded += JoystickLoaded;
            LVCraneController.alternateActionToggled += ToggleAlternateAction;

            cg = GetComponent<CanvasGroup>();

            // Coroutines end when the object is disabled, so any interrupted refresh or fade is
            // started again here.
            if (waitingToUpdate)
            {
                waitingToUpdate = false;
                StartCoroutine(UpdateAtEndOfFrame());
            }
            if (isFading)
            {
                isFading = false;
                StartCoroutine(LerpAlphaToValue(fadeTarget));
            }
        }
        protected void OnDisable()
        {
            JoystickConfigPanel.joyStickAssigned -= JoystickAssigned;
            JoystickConfigPanel.joystickChanged -= JoystickAssigned;
            LVCraneControlManager.craneControlLoaded -= JoystickLoaded;
            LVCraneController.alternateActionToggled -= ToggleAlternateAction;
        }

        void Update()
        {
            // Unity's overloaded equality reports a destroyed component as null.
            if (this == null)
                return;

            if (vrCamera == null)
            {
                // Searches each frame until a camera is found; no fade is evaluated on those
                // frames.
                vrCamera = FindObjectOfType<VRCameraController>()?.GetComponentInChildren<Camera>();
                return;
            }

            float angle = AngleToHMD();

            // Fades start only from fully hidden or fully shown. LerpAlphaToValue ends by setting
            // alpha exactly, which lets these equality checks match; while alpha is in between,
            // nothing new starts.
            if (angle <= targetAngle && cg.alpha == 0)
            {
                FadeIn();
                return;
            }
            else if (angle > targetAngle && cg.alpha == 1)
            {
                FadeOut();
            }
        }

        protected void JoystickLoaded(CraneControlsParameter parameter, int craneID)
        {
            // craneID is not used; the joystick is picked only by slot, e.g. slot value 2 reads
            // index 1.
            joystickData = parameter.joysticks[(int)slot - 1];

            StartCoroutine(UpdateAtEndOfFrame());
        }

        void ToggleAlternateAction(LVCraneController.Joystick joystick)
        {
            // Toggles for other slots are ignored.
            if (joystick.slot != slot)
                return;

            joystickData = joystick;

            StartCoroutine(UpdateAtEndOfFrame());
        }

        protected void JoystickAssigned(VRJoystickSlot slot, VRJoystick joystick)
        {
            if (this.slot != slot)
                return;

            activeCraneController = LVCraneController.GetActiveCraneController();
            // If the active controller has no joystick for this slot, the shown data is left
            // unchanged.
            if (activeCraneController.TryGetJoystick(slot, out LVCraneController.Joystick _joystick))
            {
                joystickData = _joystick;

                StartCoroutine(UpdateAtEndOfFrame());
            }
        }

        protected IEnumerator UpdateAtEndOfFrame()
        {
            // Several events in one frame produce one refresh, and joystickData is read only after
            // the wait, so the latest data wins.
            if (waitingToUpdate)
                yield break;

            waitingToUpdate = true;

            yield return new WaitForEndOfFrame();

            PopulateUI(joystickData);
            ToggleVisibility(joystickData);

            waitingToUpdate = false;
        }

        protected void PopulateUI(LVCraneController.Joystick joyStickData)
        {
            // Up and right use the positive direction, down and left the negative; with invertVert
            // set, HOIST shows "Hoist Up" on the up label instead of "Hoist Down".
            vertUpText.text = GetNiceName(joyStickData.verticalControl, joyStickData.invertVert, true);
            vertDownText.text = GetNiceName(joyStickData.verticalControl, joyStickData.invertVert, false);

            horizLeftText.text = GetNiceName(joyStickData.horizontalControl, joyStickData.invertHoriz, false);
            horizRightText.text = GetNiceName(joyStickData.horizontalControl, joyStickData.invertHoriz, true);

            // Unity object truthiness: true only for an assigned, undestroyed arrow.
            if (button1Arrow)
            {
                button1Text.text = GetNiceName(joyStickData.button1);
            }
            else
            {
                button1Text.text = "Button 1: " + GetNiceName(joyStickData.button1);
            }
            if (button2Arrow)
            {
                button2Text.text = GetNiceName(joyStickData.button2);
            }
            else
            {
                button2Text.text = "Button 2: " + GetNiceName(joyStickData.button2);
            }
            if (button3Arrow)
            {
                button3Text.text = GetNiceName(joyStickData.button3);
            }
            else
            {
                button3Text.text = "Button 3: " + GetNiceName(joyStickData.button3);
            }
        }

        protected void ToggleVisibility(LVCraneController.Joystick joyStickData)
        {
            button1Text.gameObject.SetActive(joystickData.button1 != VRButtonActions.NONE);
            button2Text.gameObject.SetActive(joystickData.button2 != VRButtonActions.NONE);
            button3Text.gameObject.SetActive(joystickData.button3 != VRButtonActions.NONE);

            //Both vertical and horizontal are NONE
            if (joyStickData.verticalControl == VRJoystickActions.NONE && joyStickData.horizontalControl == VRJoystickActions.NONE)
            {
                arrowsParent.gameObject.SetActive(false);

                if (button1Arrow)
                {
                    button1Arrow.gameObject.SetActive(false);
                }
                if (button2Arrow)
                {
                    button2Arrow.gameObject.SetActive(false);
                }
                if (button3Arrow)
                {
                    button3Arrow.gameObject.SetActive(false);
                }

                return;
            }

            //Either vertical or horizontal is NONE
            if (joyStickData.verticalControl == VRJoystickActions.NONE || joyStickData.horizontalControl == VRJoystickActions.NONE)
            {
                arrowsParent.gameObject.SetActive(true);
                arrowsImage.sprite = twoArrows;

                // Vertical-only rotates the two-arrow image to 90 degrees on Z, keeping its other
                // axes; horizontal-only resets it to identity.
                if (joyStickData.horizontalControl == VRJoystickActions.NONE)
                {
                    Vector3 eulerAngles = arrowsImage.transform.localRotation.eulerAngles;
                    eulerAngles.z = 90;
                    arrowsImage.transform.localRotation = Quaternion.Euler(eulerAngles);
                }
                else
                {
                    arrowsImage.transform.localRotation = Quaternion.identity;
                }
            }
            //Both vertical and horizontal have controls
            else
            {
                arrowsParent.gameObject.SetActive(true);
                arrowsImage.sprite = fourArrows;
            }

            vertUpText.gameObject.SetActive(joyStickData.verticalControl != VRJoystickActions.NONE);
            vertDownText.gameObject.SetActive(joyStickData.verticalControl != VRJoystickActions.NONE);
            horizLeftText.gameObject.SetActive(joyStickData.horizontalControl != VRJoystickActions.NONE);
            horizRightText.gameObject.SetActive(joyStickData.horizontalControl != VRJoystickActions.NONE);

            if (button1Arrow)
            {
                button1Arrow.gameObject.SetActive(joyStickData.button1 != VRButtonActions.NONE);
            }
            if (button2Arrow)
            {
                button2Arrow.gameObject.SetActive(joyStickData.button2 != VRButtonActions.NONE);
            }
            if (button3Arrow)
            {
                button3Arrow.gameObject.SetActive(joyStickData.button3 != VRButtonActions.NONE);
            }
        }

        protected string GetNiceName(VRJoystickActions action, bool inverted, bool positiveDirection)
        {
            // Inversion swaps which label a direction gets before the lookup below.
            if (inverted)
                positiveDirection = !positiveDirection;

            switch (action)
            {
                case VRJoystickActions.NONE:
                    return "None";
                case VRJoystickActions.HOIST:

                    if (positiveDirection)
                        return "Hoist Down";
                    else
                        return "Hoist Up";
                case VRJoystickActions.CAB_SWING:

                    if (positiveDirection)
                        return "Cab Swing Right";
                    else
                        return "Cab Swing Left";
                case VRJoystickActions.BOOM:

                    if (positiveDirection)
                        return "Boom Down";
                    else
                        return "Boom Up";
                case VRJoystickActions.JIB1:
                    if (positiveDirection)
                        return "Jib 1 Up";
                    else
                        return "Jib 1 Down";
                case VRJoystickActions.JIB2:
                    if (positiveDirection)
                        return "Jib 2 Up";
                    else
                        return "Jib 2 Down";
                case VRJoystickActions.DRIVE_ACCELERATE:

                    if (positiveDirection)
                        return "Move Forward";
                    else
                        return "Move Backward";
                case VRJoystickActions.DRIVE_TURN:

                    if (positiveDirection)
                        return "Rotate Right";
                    else
                        return "Rotate Left";
                case VRJoystickActions.TELESCOPE:

                    if (positiveDirection)
                        return "Boom Out";
                    else
                        return "Boom In";
            }

            // Actions not listed fall back to their enum name.
            return action.ToString();
        }

        protected string GetNiceName(VRButtonActions action)
        {
            switch (action)
            {
                case VRButtonActions.NONE:
                    return "None";
                case VRButtonActions.CAB_TILT_UP:
                    return "Tilt Cab Up";
                case VRButtonActions.CAB_TILT_DOWN:
                    return "Tilt Cab Down";
                case VRButtonActions.HORN:
                    return "Horn";
                case VRButtonActions.EJECTION_SEAT:
                    return "Ejection Seat";
                case VRButtonActions.TELESCOPE_OUT:
                    return "Boom Out";
                case VRButtonActions.TELESCOPE_IN:
                    return "Boom In";
                case VRButtonActions.TOGGLE_VERTICAL_ALT:
                    return "Toggle Vertical";
                case VRButtonActions.TOGGLE_HORIZONTAL_ALT:
                    return "Toggle Horizontal";
            }

            // Same enum-name fallback for unlisted button actions.
            return action.ToString();
        }

        /// <summary>
        /// Only changes which events are accepted; the labels stay as they are until the next
        /// event.
        /// </summary>
        public void SetJoystickSlot(VRJoystickSlot slot)
        {
            this.slot = slot;
        }

        protected Coroutine FadeOut()
        {
            return StartCoroutine(LerpAlphaToValue(0));
        }

        protected Coroutine FadeIn()
        {
            return StartCoroutine(LerpAlphaToValue(1));
        }

        /// <summary>
        /// Any fade already running makes a new request return at once, so a fade-out asked for mid
        /// fade-in is dropped; Update asks again once alpha settles.
        /// </summary>
        protected IEnumerator LerpAlphaToValue(float value)
        {
            if (isFading)
                yield break;

            isFading = true;
            fadeTarget = value;

            // Each frame closes deltaTime * fadeSpeed of the remaining gap. At 60 fps with speed 5
            // that is about 8.3%, so 0 to 1 takes roughly 34 frames before the 0.05 threshold
            // snaps it.
            while (Mathf.Abs(cg.alpha - value) > 0.05f)
            {
                cg.alpha = Mathf.Lerp(cg.alpha, value, Time.deltaTime * fadeSpeed);
                yield return null;
            }

            cg.alpha = value;

            isFading = false;
        }

        private float AngleToHMD()
        {
            Vector3 diff = transform.position - vrCamera.transform.position;

            // Vector3.Angle gives 0 to 180 degrees; 0 means the camera looks straight at the
            // panel.
            return Mathf.Abs(Vector3.Angle(diff, vrCamera.transform.forward));
        }
    }
}
