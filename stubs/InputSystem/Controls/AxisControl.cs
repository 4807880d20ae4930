// Stand-in for UnityEngine.InputSystem.Controls.AxisControl (Unity Input System): a one-axis control (a joystick button or
// trigger) holding the value its device was last given by the host.
namespace UnityEngine.InputSystem.Controls
{
    public class AxisControl : InputControl<float>
    {
        internal float m_Value;

        internal AxisControl(string name, InputDevice device) : base(name, device)
        {
        }

        public override float ReadValue()
        {
            return m_Value;
        }
    }
}
