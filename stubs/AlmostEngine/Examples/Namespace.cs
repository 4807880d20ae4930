// Stand-in for the namespace AlmostEngine.Examples (screenshot asset): the program only imports it and calls nothing in it.
namespace AlmostEngine.Examples
{
    internal static class NamespaceMarker
    {
    }
}
