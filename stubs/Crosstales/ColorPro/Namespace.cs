// Stand-in for the namespace Plugins.Crosstales.ColorPro.Util (colour asset): the program only imports it and calls nothing in it.
namespace Plugins.Crosstales.ColorPro.Util
{
    internal static class NamespaceMarker
    {
    }
}
