// Stand-in for UnityEngine.SkinnedMeshRenderer (Unity engine): a renderer with its own mesh; bounds from that mesh.
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }

        internal override bool TryGetLocalBounds(out Bounds local)
        {
            local = sharedMesh != null ? sharedMesh.bounds : new Bounds();
            return sharedMesh != null;
        }
    }
}
