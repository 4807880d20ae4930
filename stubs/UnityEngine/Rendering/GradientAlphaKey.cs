// Stand-in for UnityEngine.GradientAlphaKey (Unity engine): named by the save-file type model only; holds nothing.
namespace UnityEngine
{
    public struct GradientAlphaKey
    {
    }
}
