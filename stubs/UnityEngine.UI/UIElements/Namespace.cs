// Stand-in for the namespace UnityEngine.UIElements (Unity UI Toolkit): the program only imports it and calls nothing in it.
namespace UnityEngine.UIElements
{
    internal static class NamespaceMarker
    {
    }
}
