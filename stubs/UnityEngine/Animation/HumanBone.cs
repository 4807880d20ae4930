// Stand-in for UnityEngine.HumanBone (Unity engine, humanoid avatars): named by the save-file type model only; holds nothing.
namespace UnityEngine
{
    public struct HumanBone
    {
    }
}
