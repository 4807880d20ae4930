// Stand-in for the namespace Battlehub.RTEditor.Models (runtime-editor asset): the program's files import it and use nothing from it, so it only needs to exist.
namespace Battlehub.RTEditor.Models
{
    internal static class NamespaceAnchor
    {
    }
}
