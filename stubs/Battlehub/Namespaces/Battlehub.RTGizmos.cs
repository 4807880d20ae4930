// Stand-in for the namespace Battlehub.RTGizmos (runtime-editor asset): the program's files import it and use nothing from it, so it only needs to exist.
namespace Battlehub.RTGizmos
{
    internal static class NamespaceAnchor
    {
    }
}
