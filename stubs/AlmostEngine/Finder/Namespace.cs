// Stand-in for the namespace AlmostEngine.Finder (screenshot asset): the program only imports it and calls nothing in it.
namespace AlmostEngine.Finder
{
    internal static class NamespaceMarker
    {
    }
}
