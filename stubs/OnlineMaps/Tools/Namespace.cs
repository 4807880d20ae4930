// Stand-in for the namespace OnlineMapsTools (Online Maps asset): the program only imports it and calls nothing in it.
namespace OnlineMapsTools
{
    internal static class NamespaceMarker
    {
    }
}
