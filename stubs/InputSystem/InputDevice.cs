// Stand-in for UnityEngine.InputSystem.InputDevice (Unity Input System): a device the input system knows; headless the keyboard and
// mouse stand in for the host's (their controls read UnityEngine.Input, which the host sets).
namespace UnityEngine.InputSystem
{
    public class InputDevice : InputControl
    {
        protected InputDevice(string name) : base(name, null)
        {
            shortDisplayName = name;
        }
    }
}
