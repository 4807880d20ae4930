// Stand-in for UnityEngine.TreeInstance (Unity engine): named by the save-file type model only; holds nothing.
namespace UnityEngine
{
    public struct TreeInstance
    {
    }
}
