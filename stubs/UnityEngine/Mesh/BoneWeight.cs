// Stand-in for UnityEngine.BoneWeight (Unity engine): named by the save-file type model only; holds nothing.
namespace UnityEngine
{
    public struct BoneWeight
    {
    }
}
