// Stand-in for UnityEngine.InputSystem.IInputInteraction (Unity Input System): decides from a control's value when an action starts, performs or cancels.
namespace UnityEngine.InputSystem
{
    public interface IInputInteraction
    {
        void Process(ref InputInteractionContext context);

        void Reset();
    }
}
