/*
 * Turns a closed loop of points into a prism mesh. The points are centred on their average, put in
 * clockwise order in the XZ plane, ear-clipped into cap triangles, then extruded upward by height
 * with side walls. BuildMeshFromPoints does the work. BuildFromList wraps its mesh in a new
 * GameObject at the transforms' world average, and GetDebugData stores the mesh arrays so
 * OnDrawGizmos can draw ears, edges and normals.
 */
using System.Collections.Generic;
using UnityEngine;

public class VertsToMesh : MonoBehaviour
{
    [Header("Generating Data - For Testing")]
    public List<Transform> verts = new List<Transform>();
    /// <summary>
    /// Copies of the last debug mesh, filled by GetDebugData; OnDrawGizmos indexes meshVerts
    /// through meshTriangles and meshNormals, so all three must come from the same mesh.
    /// </summary>
    [SerializeField] private Vector3[] meshVerts = new Vector3[0];
    [SerializeField] private int[] meshTriangles = new int[0];
    [SerializeField] private Vector3[] meshNormals = new Vector3[0];
    [SerializeField] private float height = 1f;
    [Header("Mesh Data")]
    [SerializeField] private bool debugData = false;
    [SerializeField] private Material meshMaterial;

    private void OnDrawGizmos()
    {
        if (!debugData) return;
        //verts
        for (int x = 0; x < verts.Count; x++)
        {
            // The ear test uses world positions and the same index x, so a green sphere marks a
            // corner that could be clipped first.
            List<Vector3> allVectors = verts.ConvertAll(delegate (Transform t) { return t.position; });
            if (IsVertAnEar(x, allVectors))
            {
                Gizmos.color = Color.green;
            }
            else
            {
                Gizmos.color = Color.red;
            }
            Gizmos.DrawSphere(verts[x].position, 0.1f);
        }

        //mesh triangles
        int triangleCount = Mathf.FloorToInt(meshTriangles.Length / 3);
        for (int x = 0; x < triangleCount; x++)
        {
            Vector3 p1 = meshVerts[meshTriangles[(x * 3) + 0]];
            Vector3 p2 = meshVerts[meshTriangles[(x * 3) + 1]];
            Vector3 p3 = meshVerts[meshTriangles[(x * 3) + 2]];
            Gizmos.color = Color.green;
            Gizmos.DrawLine(p1, p2);
            Gizmos.DrawLine(p2, p3);
            Gizmos.DrawLine(p3, p1);
        }

        //mesh normals
        for (int x = 0; x < meshNormals.Length; x++)
        {
            Gizmos.color = Color.blue;
            Gizmos.DrawRay(meshVerts[x], meshNormals[x]);
        }

        if (!Application.isPlaying)
        {
            if (verts.Count == 0) { return; }
            for (int x = 0; x < verts.Count - 1; x++)
            {
                Gizmos.color = Color.red;
                Gizmos.DrawLine(verts[x].position, verts[x + 1].position);
            }
            Gizmos.DrawLine(verts[verts.Count - 1].position, verts[0].position);
        }
    }

    private void GetDebugData()
    {
        // The mesh is built around the local-position average, then shifted by the world-position
        // average below so the wireframe gizmo sits near the transforms.
        Mesh debug_mesh = BuildMeshFromPoints(verts.ConvertAll(delegate (Transform v) { return v.localPosition; }), height);
        meshVerts = debug_mesh.vertices;
        meshTriangles = debug_mesh.triangles;
        meshNormals = debug_mesh.normals;

        //Move mesh verts to position

        Vector3 averagePos = Vector3.zero;
        foreach (Transform t in verts)
            averagePos += t.position;

        averagePos /= verts.Count;

        for (int x = 0; x < meshVerts.Length; x++)
        {
            meshVerts[x] += averagePos;
        }


        if (debugData == false)
        {
            debugData = true;
        }
    }

    private void BuildFromList()
    {
        List<Vector3> vertPositions = verts.ConvertAll(delegate (Transform v) { return v.localPosition; });
        Mesh cityMesh = BuildMeshFromPoints(vertPositions, height);

        GameObject cityBuildingObj = new GameObject("New Vert Object");
        MeshFilter cityMeshFilter = cityBuildingObj.AddComponent<MeshFilter>();
        MeshRenderer cityMeshRenderer = cityBuildingObj.AddComponent<MeshRenderer>();
        cityMeshFilter.mesh = cityMesh;
        cityMeshRenderer.material = meshMaterial;

        //Position the object at the correct position

        Vector3 averagePos = Vector3.zero;
        foreach (Transform t in verts)
            averagePos += t.position;

        averagePos /= verts.Count;

        cityBuildingObj.transform.position = averagePos;
    }

    /// <summary>
    /// Mutates the list it is given: the points are shifted so their average is zero, and the list
    /// may be reversed. Callers here pass a fresh list from ConvertAll. The returned mesh shares no
    /// vertices between triangles.
    /// </summary>
    public static Mesh BuildMeshFromPoints(List<Vector3> verts, float height)
    {
        //Iterate through all vectors, get the average position, then remove it from each verts
        //We can use this average to place the object in world space
        Vector3 averagePos = Vector3.zero;
        foreach (Vector3 v in verts)
            averagePos += v;

        averagePos /= verts.Count;
        for (int x = 0; x < verts.Count; x++)
        {
            verts[x] -= averagePos;
        }


        // Ear clipping and the cap windings below assume clockwise order seen from above, so a
        // counter-clockwise loop is reversed first.
        if (!ArePointsClockWise(verts))
        {
            verts.Reverse();
        }

        //Triangulate points
        List<int> indices = DoTriangulation(verts);

        Mesh mesh = new Mesh();
        // Indices 0..n-1 form the bottom ring and n..2n-1 the same points raised by height, so
        // index i+n is directly above i.
        Vector3[] meshVerts = new Vector3[verts.Count * 2];
        for (int x = 0; x < verts.Count; x++)
        {
            meshVerts[x] = verts[x];//bottom verts
            meshVerts[x + verts.Count] = verts[x] + Vector3.up * height;//top verts
        }

        // Room for both caps plus two wall triangles per edge; a square gives 6 cap indices, so
        // 6*2+4*6 = 36.
        int[] meshTriangles = new int[indices.Count * 2 + (verts.Count * 6)];

        //Loop through all indices
        for (int x = 0; x < indices.Count; x++)
        {
            meshTriangles[x] = indices[x];//bottom
            // Reversing the whole index list flips each triangle's winding, so the cap that faces
            // down on the bottom faces up on the top.
            meshTriangles[x + indices.Count] = indices[indices.Count - x - 1] + verts.Count;//top (inverted)

        }
        for (int x = 0; x < verts.Count; x++)
        {
            // Iteration x adds (bottom x, bottom x+1, top x) and (bottom x, top x, top x-1). The
            // quad between corners x and x+1 is completed by the second triangle of iteration x+1,
            // and ClampListIndex closes the ring.
            meshTriangles[(indices.Count * 2) + (6 * x)] = x;
            meshTriangles[(indices.Count * 2) + (6 * x) + 1] = ClampListIndex(x + 1, verts.Count);//wrap if it exceeds count
            meshTriangles[(indices.Count * 2) + (6 * x) + 2] = x + verts.Count;
            meshTriangles[(indices.Count * 2) + (6 * x) + 3] = x;
            meshTriangles[(indices.Count * 2) + (6 * x) + 4] = x + verts.Count;
            meshTriangles[(indices.Count * 2) + (6 * x) + 5] = ClampListIndex(x - 1, verts.Count) + verts.Count;
        }

        // Each triangle corner gets its own copy of its position, and the indices become 0,1,2,...
        // With no shared vertices, RecalculateNormals yields flat per-face normals.
        Vector3[] vertices = new Vector3[meshTriangles.Length];

       for (int x = 0; x < meshTriangles.Length; x++)
        {
            vertices[x] = meshVerts[meshTriangles[x]];
            meshTriangles[x] = x;
        }

        meshVerts = vertices;

        mesh.vertices = meshVerts;
        mesh.triangles = meshTriangles;

        mesh.RecalculateNormals();
        mesh.RecalculateBounds();

        return mesh;
    }

    #region Reversing the order of the points

    /// <summary>
    /// This is a shoelace sum over the XZ edges, and a positive sum means clockwise seen from
    /// above. For (0,0),(0,1),(1,1),(1,0), the only nonzero term is (1-0)*(1+1) = 2, so it returns
    /// true.
    /// </summary>
    static bool ArePointsClockWise(List<Vector3> points)
    {
        float determinantSum = 0f;//we'll store the sum of (x2-x1)(y2+y1) - this formula gives us 
        //twice the area of a triangle defined by these 2 points and an origin

        for (int x = 0; x < points.Count; x++)
        {
            Vector3 point1 = points[x];
            Vector3 point2 = points[ClampListIndex(x + 1, points.Count)];
            determinantSum += (point2.x - point1.x) * (point2.z + point1.z);
        }

        return determinantSum > 0;
    }

    #endregion

    #region Dealing with Concave shapes

    /// <summary>
    /// Each pass removes the first ear found from a working copy and records its corners as indices
    /// into the original list. FindIndex maps duplicate positions to their first occurrence. After
    /// n squared passes it logs an error and returns the indices gathered so far.
    /// </summary>
    static List<int> DoTriangulation(List<Vector3> verts)
    {
        List<Vector3> tempVertices = new List<Vector3>(verts);
        List<int> indices = new List<int>();

        int count = 0;
        while (tempVertices.Count > 2)
        {
            for (int i = 0; i < tempVertices.Count; i++)
            {
                if (IsVertAnEar(i, tempVertices))
                {
                    int tempIndex = ClampListIndex(i + 1, tempVertices.Count);
                    // Corners are added next, current, previous, the reverse of the clockwise ear,
                    // so the bottom cap faces downward.
                    int v3 = verts.FindIndex(v => v == tempVertices[tempIndex]);
                    indices.Add(v3);

                    int v2 = verts.FindIndex(v => v == tempVertices[i]);
                    indices.Add(v2);

                    tempIndex = ClampListIndex(i - 1, tempVertices.Count);
                    int v1 = verts.FindIndex(v => v == tempVertices[tempIndex]);
                    indices.Add(v1);

                    // Removing the ear tip shrinks the polygon by one; break restarts the scan
                    // from index 0.
                    tempVertices.RemoveAt(i);
                    break;
                }
            }
            count++;
            if (count > verts.Count * verts.Count)
            {
                Debug.LogError("Triangulation failed");
                break; 
            }
        }

        return indices;
    }

    /// <summary>
    /// A corner is an ear only if no other point lies inside or on its triangle and the triangle
    /// turns clockwise, which rejects reflex corners of concave shapes.
    /// </summary>
    static bool IsVertAnEar(int i, List<Vector3> verts) 
    {
        //neighbours
        Vector3 v1 = verts[ClampListIndex(i - 1, verts.Count)];//previous
        Vector3 v2 = verts[i];//current
        Vector3 v3 = verts[ClampListIndex(i + 1, verts.Count)];//next

        //check if any points are inside the triangle

        foreach (Vector3 v in verts)
        {
            if (v == v2 || v == v1 || v == v3)//ignore itself and the other two points
                continue;//move onto the next points

            if (IsPointInsideTriangle(v1, v2, v3, v))
                return false;
        }

        return TriangleOrientedCW(v1, v2, v3);
    }

    /// <summary>
    /// Wraps any index, including negatives, into 0..listSize-1: -1 with size 4 gives ((-1)+4)%4 =
    /// 3, and 4 gives 0.
    /// </summary>
    static int ClampListIndex(int index, int listSize) 
    {
        return ((index % listSize) + listSize) % listSize;
    }

    /// <summary>
    /// The matrix columns are (1,x,z) per corner, so its inverse maps (1,px,pz) to barycentric
    /// weights; all three in 0..1 means inside or on an edge.
    /// </summary>
    static bool IsPointInsideTriangle(Vector3 v1, Vector3 v2, Vector3 v3, Vector3 point) 
    {
        Vector4 r1 = new Vector4(1f, v1.x, v1.z, 0);
        Vector4 r2 = new Vector4(1f, v2.x, v2.z, 0);
        Vector4 r3 = new Vector4(1f, v3.x, v3.z, 0);
        Vector4 r4 = new Vector4(0, 0, 0, 1);
        Matrix4x4 matrix = new Matrix4x4(r1, r2, r3, r4);
        Vector3 p = new Vector3(1f, point.x, point.z);
        //transform point onto the same plane as triangle/convert into "barycentric coordinates", 
        //so if x/y/z is within 0 and 1 it is within the triangle
        Vector3 pPrime = matrix.inverse * p;
        return Between01(pPrime.x) && Between01(pPrime.y) && Between01(pPrime.z);
    }

    static bool Between01(float value) 
    {
        return value >= 0f && value <= 1f;//between 0 and 1 inclusive
    }

    /// <summary>
    /// The determinant of rows (x,z,1) is (x2-x1)(z3-z1)-(x3-x1)(z2-z1). For (0,0),(0,1),(1,1) this
    /// is -1, so the triangle counts as clockwise.
    /// </summary>
    static bool TriangleOrientedCW(Vector3 p1, Vector3 p2, Vector3 p3) 
    {
        //uses a determinant (remap to 2 dimensions here, uses x and z)

        //if determinant is negative, it is clockwise
        //if determinant is positive, it is counter-clockwise
        //if determinant is 0, the points all lay on a straight line

        return Determinant(new Vector3(p1.x, p1.z, 1f), new Vector3(p2.x, p2.z, 1f), new Vector3(p3.x, p3.z, 1f)) < 0;
    }

    static float Determinant(Vector3 row1, Vector3 row2, Vector3 row3) 
    {
        Vector4 c1 = new Vector4(row1.x, row1.y, row1.z, 0);
        Vector4 c2 = new Vector4(row2.x, row2.y, row2.z, 0);
        Vector4 c3 = new Vector4(row3.x, row3.y, row3.z, 0);
        Vector4 c4 = new Vector4(0, 0, 0, 1);
        Matrix4x4 matrix = new Matrix4x4(c1, c2, c3, c4);
        matrix = matrix.transpose;//transform from columns to rows
        // Transposing keeps the determinant, and an inverse's determinant is its reciprocal, so
        // the sign matches, which is all TriangleOrientedCW uses.
        return matrix.inverse.determinant;
    }

    #endregion
    /// <summary>
    /// Flipping the transform order changes the gizmo ear colouring; BuildMeshFromPoints reorders
    /// its own copy anyway.
    /// </summary>
    private void ReversePoints()
    {
        verts.Reverse();
    }
}
