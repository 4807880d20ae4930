// Stand-in for the namespace Battlehub.Utils.TestScripts (runtime-editor asset): the program's files import it and use nothing from it, so it only needs to exist.
namespace Battlehub.Utils.TestScripts
{
    internal static class NamespaceAnchor
    {
    }
}
