// Stand-in for the namespace Battlehub.Dispatcher (runtime-editor asset): the program's files import it and use nothing from it, so it only needs to exist.
namespace Battlehub.Dispatcher
{
    internal static class NamespaceAnchor
    {
    }
}
