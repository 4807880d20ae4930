// Stand-in only (no Unity type): the host (the start, tests) moves a device's controls with it, as hardware would. Each change
// goes to every enabled action bound to that control, through the binding's processors and interactions.
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
    public static class InputHost
    {
        public static void Set(Vector2Control control, Vector2 value)
        {
            ((Joystick)control.device).m_Stick = value;
            InputAction.ControlChanged(control);
        }

        public static void Set(AxisControl control, float value)
        {
            control.m_Value = value;
            InputAction.ControlChanged(control);
        }
    }
}
