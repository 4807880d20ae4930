// Stand-in for the namespace Plugins.Outline.Scripts (outline effect asset): the program only imports it and calls nothing in it.
namespace Plugins.Outline.Scripts
{
    internal static class NamespaceMarker
    {
    }
}
