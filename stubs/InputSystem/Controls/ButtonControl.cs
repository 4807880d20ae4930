// Stand-in for UnityEngine.InputSystem.Controls.ButtonControl (Unity Input System): a key or button; pressed while any of its keys is
// held in UnityEngine.Input (which the host sets), so no key is pressed unless the host presses it.
using System;

namespace UnityEngine.InputSystem.Controls
{
    public class ButtonControl : InputControl<float>
    {
        readonly KeyCode[] m_Keys;

        internal ButtonControl(string name, InputDevice device, params KeyCode[] keys) : base(name, device)
        {
            m_Keys = keys;
        }

        public bool isPressed
        {
            get { return Array.Exists(m_Keys, Input.GetKey); }
        }

        public bool wasPressedThisFrame
        {
            get { return Array.Exists(m_Keys, Input.GetKeyDown); }
        }

        public bool wasReleasedThisFrame
        {
            get { return Array.Exists(m_Keys, Input.GetKeyUp) && !isPressed; }
        }

        public override float ReadValue()
        {
            return isPressed ? 1f : 0f;
        }
    }
}
