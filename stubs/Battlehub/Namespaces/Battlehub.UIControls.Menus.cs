// Stand-in for the namespace Battlehub.UIControls.Menus (runtime-editor asset): the program's files import it and use nothing from it, so it only needs to exist.
namespace Battlehub.UIControls.Menus
{
    internal static class NamespaceAnchor
    {
    }
}
