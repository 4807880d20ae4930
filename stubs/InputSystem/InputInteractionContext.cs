// Stand-in for UnityEngine.InputSystem.InputInteractionContext (Unity Input System): what an interaction sees (the control and its value)
// and the phase it moves the action to.
namespace UnityEngine.InputSystem
{
    public struct InputInteractionContext
    {
        internal InputInteractionContext(InputControl control)
        {
            this.control = control;
            phase = InputActionPhase.Waiting;
        }

        public InputControl control { get; }

        internal InputActionPhase phase { get; private set; }

        public TValue ReadValue<TValue>() where TValue : struct
        {
            return control is InputControl<TValue> c ? c.ReadValue() : default(TValue);
        }

        public void Canceled()
        {
            phase = InputActionPhase.Canceled;
        }

        public void PerformedAndStayPerformed()
        {
            phase = InputActionPhase.Performed;
        }
    }
}
