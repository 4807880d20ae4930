// Stand-in for the namespace UnityStandardAssets.Water (Unity Standard Assets, water): the program only imports it and calls nothing in it.
namespace UnityStandardAssets.Water
{
    internal static class NamespaceMarker
    {
    }
}
