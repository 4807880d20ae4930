// Stand-in for the namespace ApexAnimations (an outside animation asset): the program only imports it and calls nothing in it.
namespace ApexAnimations
{
    internal static class NamespaceMarker
    {
    }
}
