// Stand-in for the namespace CrossPlatformInput (Unity Standard Assets, cross-platform input): the program only imports it and calls nothing in it.
namespace CrossPlatformInput
{
    internal static class NamespaceMarker
    {
    }
}
