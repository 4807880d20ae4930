// Stand-in for UnityEngine.RenderTextureFormat (Unity engine): render target pixel formats.
namespace UnityEngine
{
    public enum RenderTextureFormat
    {
        ARGBHalf = 2,
        Default = 7
    }
}
