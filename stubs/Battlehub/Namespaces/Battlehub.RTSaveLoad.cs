// Stand-in for the namespace Battlehub.RTSaveLoad (runtime-editor asset): the program's files import it and use nothing from it, so it only needs to exist.
namespace Battlehub.RTSaveLoad
{
    internal static class NamespaceAnchor
    {
    }
}
