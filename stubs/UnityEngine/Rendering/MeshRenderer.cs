// Stand-in for UnityEngine.MeshRenderer (Unity engine): draws its object's MeshFilter mesh (headless: only bounds).
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
        internal override bool TryGetLocalBounds(out Bounds local)
        {
            MeshFilter filter = gameObject != null ? gameObject.GetComponent<MeshFilter>() : null;
            Mesh mesh = filter != null ? filter.sharedMesh : null;
            local = mesh != null ? mesh.bounds : new Bounds();
            return mesh != null;
        }
    }
}
