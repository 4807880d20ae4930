// Stand-in for UnityEngine.InputSystem.InputActionPhase (Unity Input System): where an action is between waiting, started, performed and canceled.
namespace UnityEngine.InputSystem
{
    public enum InputActionPhase
    {
        Disabled,
        Waiting,
        Started,
        Performed,
        Canceled
    }
}
