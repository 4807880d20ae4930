using UnityEngine;
using Xunit;

namespace Tests.SmallParts
{
    public class MeshToVertsTests
    {
        // A quad in two submeshes (a triangle each): the second comes out as a mesh of its own, a vertex for each of its
        // indices in their order; an index past the submeshes gives no mesh.
        [Fact]
        public void GetSubmesh_gives_one_submesh_as_a_mesh_of_its_own()
        {
            EngineHost.Reset();
            Mesh quad = new Mesh();
            quad.vertices = new[] { new Vector3(0f, 0f, 0f), new Vector3(1f, 0f, 0f), new Vector3(0f, 1f, 0f), new Vector3(1f, 1f, 0f) };
            quad.subMeshCount = 2;
            quad.SetTriangles(new[] { 0, 2, 1 }, 0);
            quad.SetTriangles(new[] { 2, 3, 1 }, 1);
            MeshToVerts meshToVerts = new GameObject("MeshToVerts").AddComponent<MeshToVerts>();

            Mesh second = meshToVerts.GetSubmesh(quad, 1);

            Assert.Equal(new[] { new Vector3(0f, 1f, 0f), new Vector3(1f, 1f, 0f), new Vector3(1f, 0f, 0f) }, second.vertices);
            Assert.Equal(new[] { 0, 1, 2 }, second.triangles);
            Assert.Null(meshToVerts.GetSubmesh(quad, 2));
        }
    }
}
