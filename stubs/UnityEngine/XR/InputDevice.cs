// Stand-in for UnityEngine.XR.InputDevice (Unity engine, XR): an XR device. No headset or controller is present
// headless: every device is invalid and reports no values.
namespace UnityEngine.XR
{
    public struct InputDevice
    {
        public bool isValid { get { return false; } }

        public bool TryGetFeatureValue(InputFeatureUsage<bool> usage, out bool value)
        {
            value = false;
            return false;
        }

        public bool TryGetFeatureValue(InputFeatureUsage<float> usage, out float value)
        {
            value = 0f;
            return false;
        }

        public bool TryGetFeatureValue(InputFeatureUsage<Vector2> usage, out Vector2 value)
        {
            value = Vector2.zero;
            return false;
        }
    }
}
