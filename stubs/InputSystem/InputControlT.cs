// Stand-in for UnityEngine.InputSystem.InputControl<TValue> (Unity Input System): a control whose value is read as TValue.
namespace UnityEngine.InputSystem
{
    public abstract class InputControl<TValue> : InputControl where TValue : struct
    {
        protected InputControl(string name, InputDevice device) : base(name, device)
        {
        }

        public abstract TValue ReadValue();
    }
}
