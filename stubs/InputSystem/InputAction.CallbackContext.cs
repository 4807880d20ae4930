// Stand-in for UnityEngine.InputSystem.InputAction.CallbackContext (Unity Input System): what an action's event handler gets: the
// action and the control that moved it, whose value it reads.
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
    public partial class InputAction
    {
        public struct CallbackContext
        {
            internal CallbackContext(InputAction action, InputControl control)
            {
                this.action = action;
                this.control = control;
            }

            public InputAction action { get; }

            public InputControl control { get; }

            public TValue ReadValue<TValue>() where TValue : struct
            {
                return control is InputControl<TValue> c ? c.ReadValue() : default(TValue);
            }

            public bool ReadValueAsButton()
            {
                return control is ButtonControl b ? b.isPressed : ReadValue<float>() >= 0.5f;
            }
        }
    }
}
