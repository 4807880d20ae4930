// Stand-in for UnityEngine.InputSystem.InputProcessor<TValue> (Unity Input System): turns a control's value into the value an action reads.
namespace UnityEngine.InputSystem
{
    public abstract class InputProcessor<TValue> : InputProcessor where TValue : struct
    {
        public abstract TValue Process(TValue value, InputControl control);
    }
}
