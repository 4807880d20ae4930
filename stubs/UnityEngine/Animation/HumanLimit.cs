// Stand-in for UnityEngine.HumanLimit (Unity engine, humanoid avatars): named by the save-file type model only; holds nothing.
namespace UnityEngine
{
    public struct HumanLimit
    {
    }
}
