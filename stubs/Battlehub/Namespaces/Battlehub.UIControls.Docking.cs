// Stand-in for the namespace Battlehub.UIControls.Docking (runtime-editor asset): the program's files import it and use nothing from it, so it only needs to exist.
namespace Battlehub.UIControls.Docking
{
    internal static class NamespaceAnchor
    {
    }
}
