// Stand-in for the namespace Unity.Profiling (Unity engine core): a file imports it and calls nothing in it.
namespace Unity.Profiling
{
    internal static class NamespaceMarker
    {
    }
}
