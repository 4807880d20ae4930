// Stand-in for UnityEngine.RenderTextureReadWrite (Unity engine): colour space of a render target.
namespace UnityEngine
{
    public enum RenderTextureReadWrite
    {
        Default = 0,
        Linear = 1
    }
}
