// Stand-in for UnityEngine.InputSystem.InputProcessor (Unity Input System): the base of value processors a binding names.
namespace UnityEngine.InputSystem
{
    public abstract class InputProcessor
    {
    }
}
