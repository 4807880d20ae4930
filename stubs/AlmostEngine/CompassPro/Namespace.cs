// Stand-in for the namespace AlmostEngine.CompassPro (screenshot asset): the program only imports it and calls nothing in it.
namespace AlmostEngine.CompassPro
{
    internal static class NamespaceMarker
    {
    }
}
