// Stand-in for the namespace AlmostEngine.Preview (screenshot asset): the program only imports it and calls nothing in it.
namespace AlmostEngine.Preview
{
    internal static class NamespaceMarker
    {
    }
}
