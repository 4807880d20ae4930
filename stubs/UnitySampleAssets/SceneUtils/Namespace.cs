// Stand-in for the namespace UnitySampleAssets.SceneUtils (Unity Sample Assets, scene utilities): the program only imports it and calls nothing in it.
namespace UnitySampleAssets.SceneUtils
{
    internal static class NamespaceMarker
    {
    }
}
