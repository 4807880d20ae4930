// Stand-in for UnityEngine.InputSystem.LowLevel.InputState (Unity Input System): the low-level device state; a file imports this
// namespace without naming its types, and headless there is no device state to read.
namespace UnityEngine.InputSystem.LowLevel
{
    public static class InputState
    {
    }
}
