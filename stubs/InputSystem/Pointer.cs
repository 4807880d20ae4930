// Stand-in for UnityEngine.InputSystem.Pointer (Unity Input System): a device with a screen position, read from UnityEngine.Input.mousePosition (the host sets it).
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
    public class Pointer : InputDevice
    {
        internal Pointer(string name) : base(name)
        {
            position = new Vector2Control("position", this, () => Input.mousePosition);
        }

        public Vector2Control position { get; }
    }
}
