// Stand-in for UnityEngine.GradientColorKey (Unity engine): named by the save-file type model only; holds nothing.
namespace UnityEngine
{
    public struct GradientColorKey
    {
    }
}
