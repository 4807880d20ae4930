// Stand-in for the namespace UnityEngine.InputSystem.LowLevel (Unity Input System): the program only imports it and calls nothing in it.
namespace UnityEngine.InputSystem.LowLevel
{
    internal static class NamespaceMarker
    {
    }
}
