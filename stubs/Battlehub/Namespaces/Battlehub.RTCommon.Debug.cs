// Stand-in for Battlehub.RTCommon.Debug (runtime-editor asset): three of the program's files alias it and use nothing from
// it, so it only needs to exist. It stands as a namespace: a class of that name would make Debug ambiguous in the files
// that import both Battlehub.RTCommon and UnityEngine.
namespace Battlehub.RTCommon.Debug
{
    internal static class NamespaceAnchor
    {
    }
}
