// Stand-in for UnityEngine.InputSystem.Controls.Vector2Control (Unity Input System): a two-axis control (a pointer position) read from its source.
using System;

namespace UnityEngine.InputSystem.Controls
{
    public class Vector2Control : InputControl<Vector2>
    {
        readonly Func<Vector2> m_Source;

        internal Vector2Control(string name, InputDevice device, Func<Vector2> source) : base(name, device)
        {
            m_Source = source;
        }

        public override Vector2 ReadValue()
        {
            return m_Source();
        }
    }
}
