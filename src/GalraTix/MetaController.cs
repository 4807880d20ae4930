/*
 * Mirrors one XR controller's inputs onto a 3D model of it. Each frame, Update either looks up the
 * InputDevice at the left- or right-hand node chosen by isLeft, or, once that device is valid,
 * reads the trigger, grip, buttons, sticks and battery into public fields. It then moves or
 * rotates the assigned child objects to match. MetaControllers offers static access to the left
 * and right instances by searching the scene and caching what it finds.
 */
using TMPro;
using UnityEngine;
using UnityEngine.XR;


namespace GalraTix
{
    public class MetaController: MonoBehaviour
    {
        public enum Status { Unavailable, Present, Tracking }
        public Status status;
        public bool isLeft;

        /// <summary>
        /// A default InputDevice is not valid, so the first Update performs the lookup.
        /// </summary>
        protected InputDevice device;

        public Vector3 primaryAxis;
        public Vector3 secondaryAxis;
        public float trigger;
        public float grip;
        public float primaryButton;
        public float secondaryButton;
        public float menu;
        public float battery;

        public GameObject thumbstickObj;
        public GameObject triggerObj;
        public GameObject gripObj;
        public GameObject primaryButtonObj;
        public GameObject secondaryButtonObj;

        protected XRNode xrNode;

        private void Start()
        {
            
        }
        private void Update()
        {
            if (device.isValid)
            {
                // device is valid, so update the input values
                UpdateInput();
            }
            else
            {
                // Get the XR node for left (4) or right (5) controller, the grab the device in that position
                xrNode = isLeft ? XRNode.LeftHand : XRNode.RightHand;
                // If no device is at that node yet, the returned device is still invalid and the
                // lookup repeats next frame; a disconnected device also becomes invalid and is
                // looked up again.
                device = InputDevices.GetDeviceAtXRNode(xrNode);
            }
        }
        protected void UpdateInput()
        {
            device.TryGetFeatureValue(CommonUsages.trigger, out trigger);
            DoTriggerButtonPressAnimation(triggerObj, trigger);

            device.TryGetFeatureValue(CommonUsages.grip, out grip);
            DoGripButtonPressAnimation(gripObj, grip);

            device.TryGetFeatureValue(CommonUsages.primaryButton, out bool primaryButtonPressed);
            device.TryGetFeatureValue(CommonUsages.primaryTouch, out bool primaryButtonTouch);
            // Encoding: 1 means pressed, 0 touched but not pressed, -1 neither. The button
            // animation reacts only to 1.
            primaryButton = primaryButtonPressed ? 1 : primaryButtonTouch ? 0 : -1;
            DoSurfaceButtonPressAnimation(primaryButtonObj, primaryButton);

            device.TryGetFeatureValue(CommonUsages.secondaryButton, out bool secButtonPressed);
            device.TryGetFeatureValue(CommonUsages.secondaryTouch, out bool secButtonTouch);
            secondaryButton = secButtonPressed ? 1 : secButtonTouch ? 0 : -1;
            DoSurfaceButtonPressAnimation(secondaryButtonObj, secondaryButton);

            device.TryGetFeatureValue(CommonUsages.menuButton, out bool menuButtonPressed);
            menu = menuButtonPressed ? 1 : 0;

            device.TryGetFeatureValue(CommonUsages.primary2DAxis, out Vector2 priAxis);
            device.TryGetFeatureValue(CommonUsages.primary2DAxisClick, out bool priAxisButtonClick);
            device.TryGetFeatureValue(CommonUsages.primary2DAxisTouch, out bool priAxisButtonTouch);
            // The same 1/0/-1 click-touch encoding goes into the z component, while x and y hold
            // the stick position.
            var temp = priAxisButtonClick ? 1 : priAxisButtonTouch ? 0 : -1;
            primaryAxis = new Vector3( priAxis.x, priAxis.y , temp);

            device.TryGetFeatureValue(CommonUsages.secondary2DAxis, out Vector2 secAxis);
            device.TryGetFeatureValue(CommonUsages.secondary2DAxisClick, out bool secAxisButtonClick);
            device.TryGetFeatureValue(CommonUsages.secondary2DAxisTouch, out bool secAxisButtonTouch);
            temp = secAxisButtonClick ? 1 : secAxisButtonTouch ? 0 : -1;
            secondaryAxis = new Vector3(secAxis.x, secAxis.y, temp);

            device.TryGetFeatureValue(CommonUsages.batteryLevel, out battery);


            // Runs after primaryAxis has been written this frame, so the stick model follows the
            // current reading.
            DoJoystickAnimation();
        }
        private void DoJoystickAnimation()
        {
             // The stick's x value, given range -1..1 and output range -30..30, sets the Y euler
             // angle, and its y value sets the X angle.
             float x = MathUtil.ScaledValue(primaryAxis.x, -1, 1, -30, 30);
             float y = MathUtil.ScaledValue(primaryAxis.y, -1, 1, -30, 30);
            thumbstickObj.transform.localEulerAngles = thumbstickObj.transform.localEulerAngles.Y(x);
            thumbstickObj.transform.localEulerAngles = thumbstickObj.transform.localEulerAngles.X(y);
        }
        private void DoSurfaceButtonPressAnimation(GameObject btn, float value)
        {
            // Only a full press pushes the button 0.003 along local Z; touch-only and release both
            // return it to 0.
            if(value == 1)
            {
                btn.transform.localPosition = btn.transform.localPosition.Z(-.003f);
            }
            else
            {
                btn.transform.localPosition = btn.transform.localPosition.Z(0f);
            }
        }
        private void DoGripButtonPressAnimation(GameObject btn, float value)
        {
            // Grip input 0..1 is scaled to a travel of 0..0.005, negated on the left hand so both
            // models move inward.
            float x = MathUtil.ScaledValue(value, 0, 1, 0, .005f);
            if (isLeft)
            {
                btn.transform.localPosition = btn.transform.localPosition.X(-x);
            }
            else
            {
                btn.transform.localPosition = btn.transform.localPosition.X(x);
            }
        }
        private void DoTriggerButtonPressAnimation(GameObject btn, float value)
        {
            // Trigger input 0..1 is scaled to a rotation of 0..25 about local X.
            float x = MathUtil.ScaledValue(value, 0, 1, 0, 25);
            btn.transform.localEulerAngles = btn.transform.localEulerAngles.X(x);
        }
    }
    public static class MetaControllers
    {
        static MetaController metaControllerLeft;
        static MetaController metaControllerRight;

        /// <summary>
        /// Gets the controller representing the player's left hand.
        /// </summary>
        public static MetaController Left
        {
            get
            {
                // The search runs again whenever the cache is null, including after the cached
                // controller is destroyed. The loop does not stop at the first match, so with
                // several left controllers the last one found wins, and with none the property
                // returns null.
                if (metaControllerLeft == null)
                {
                    var controllers = GameObject.FindObjectsOfType<MetaController>();
                    for (int i = 0; i < controllers.Length; ++i)
                    {
                        if (controllers[i].isLeft)
                        {
                            metaControllerLeft = controllers[i];
                        }
                    }
                }
                return metaControllerLeft;
            }
        }

        /// <summary>
        /// Gets the controller representing the player's right hand.
        /// </summary>
        public static MetaController Right
        {
            get
            {
                // Any controller with isLeft false counts as the right hand; like Left, the last
                // match found is cached.
                if (metaControllerRight == null)
                {
                    var controllers = GameObject.FindObjectsOfType<MetaController>();
                    for (int i = 0; i < controllers.Length; ++i)
                    {
                        if (!controllers[i].isLeft)
                        {
                            metaControllerRight = controllers[i];
                        }
                    }
                }
                return metaControllerRight;
            }
        }
    }
}
