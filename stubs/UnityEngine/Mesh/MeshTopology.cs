// Stand-in for UnityEngine.MeshTopology (Unity engine): how a sub-mesh's indices are read.
namespace UnityEngine
{
    public enum MeshTopology
    {
        Triangles = 0,
        Lines = 3
    }
}
