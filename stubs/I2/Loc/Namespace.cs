// Stand-in for the namespace I2.Loc (I2 Localization asset): the program only imports it and calls nothing in it.
namespace I2.Loc
{
    internal static class NamespaceMarker
    {
    }
}
