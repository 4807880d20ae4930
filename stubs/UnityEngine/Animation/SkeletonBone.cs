// Stand-in for UnityEngine.SkeletonBone (Unity engine, humanoid avatars): named by the save-file type model only; holds nothing.
namespace UnityEngine
{
    public struct SkeletonBone
    {
    }
}
