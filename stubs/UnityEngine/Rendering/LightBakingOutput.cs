// Stand-in for UnityEngine.LightBakingOutput (Unity engine): named by the save-file type model only; holds nothing.
namespace UnityEngine
{
    public struct LightBakingOutput
    {
    }
}
