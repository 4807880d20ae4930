// Stand-in for UnityEngine.MaterialPropertyBlock (Unity engine): per-draw property overrides; the files only make one
// and hand it to CommandBuffer.DrawMesh, so it holds nothing.
namespace UnityEngine
{
    public sealed class MaterialPropertyBlock
    {
    }
}
