// Stand-in for UnityEngine.InputSystem.Joystick (Unity Input System): a HID joystick the host adds with InputSystem.AddDevice and
// moves with InputHost.Set, as hardware would: its stick and its trigger and two buttons.
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
    public class Joystick : InputDevice
    {
        internal Vector2 m_Stick;

        protected Joystick(string name) : base(name)
        {
            stick = new Vector2Control("stick", this, () => m_Stick);
            trigger = new AxisControl("trigger", this);
            button2 = new AxisControl("button2", this);
            button3 = new AxisControl("button3", this);
        }

        public Vector2Control stick { get; }
        public AxisControl trigger { get; }
        public AxisControl button2 { get; }
        public AxisControl button3 { get; }

        internal InputControl Control(string name)
        {
            switch (name)
            {
                case "stick": return stick;
                case "trigger": return trigger;
                case "button2": return button2;
                case "button3": return button3;
                default: return null;
            }
        }
    }
}
