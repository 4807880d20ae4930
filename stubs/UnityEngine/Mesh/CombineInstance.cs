// Stand-in for UnityEngine.CombineInstance (Unity engine): one mesh, its sub-mesh and matrix for Mesh.CombineMeshes.
namespace UnityEngine
{
    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get; set; }
    }
}
