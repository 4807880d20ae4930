// Stand-in for UnityEngine.XR.InputDevices (Unity engine, XR): finds XR devices; none are present headless.
namespace UnityEngine.XR
{
    public class InputDevices
    {
        public static InputDevice GetDeviceAtXRNode(XRNode node) { return new InputDevice(); }
    }
}
