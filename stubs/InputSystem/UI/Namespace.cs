// Stand-in for the namespace UnityEngine.InputSystem.UI (Unity Input System): the program only imports it and calls nothing in it.
namespace UnityEngine.InputSystem.UI
{
    internal static class NamespaceMarker
    {
    }
}
