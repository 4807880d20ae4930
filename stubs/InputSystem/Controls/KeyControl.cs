// Stand-in for UnityEngine.InputSystem.Controls.KeyControl (Unity Input System): one keyboard key, read from UnityEngine.Input under its KeyCode.
namespace UnityEngine.InputSystem.Controls
{
    public class KeyControl : ButtonControl
    {
        internal KeyControl(Key key, InputDevice device, KeyCode[] codes) : base(key.ToString(), device, codes)
        {
        }
    }
}
