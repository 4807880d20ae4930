// Stand-in for the namespace UnityEngine.UI.Extensions (Unity UI Extensions): the program only imports it and calls nothing in it.
namespace UnityEngine.UI.Extensions
{
    internal static class NamespaceMarker
    {
    }
}
