// Stand-in for the namespace Battlehub.RTSaveLoad2.Interface (runtime-editor asset): the program's files import it and use nothing from it, so it only needs to exist.
namespace Battlehub.RTSaveLoad2.Interface
{
    internal static class NamespaceAnchor
    {
    }
}
