/*
 * Builds one combined mesh from a list of scene objects, or flattens them into arrays and a
 * serializable MeshData record from which a mesh can be rebuilt. The private routines share the
 * serialized fields verts, tris, normals, materials and subMeshEndPoints: the combining routines
 * fill them, and CreateDuplicateFromData and CreateSubMeshFromData read them back, so a filler
 * must run first. Several routines shift each object by the group's average position, bake scale
 * and rotation into its vertices by hand, offset its triangle indices by the vertex count so far,
 * and then restore the position. The MeshData path stores hex colours, PNG bytes and paired vertex
 * ranges, which BuildFromMeshData turns back into materials and sub-meshes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;
using Random = UnityEngine.Random;

public class MeshToVerts : MonoBehaviour
{
    [SerializeField]
    bool showData;
    [SerializeField]
    Vector3[] verts;
    [SerializeField]
    int[] tris;
    [SerializeField]
    Vector3[] normals;
    /// <summary>
    /// Set by GetCombinedMeshData to the average of the objects' positions, the point the combined
    /// vertices are measured from.
    /// </summary>
    [SerializeField]
    Vector3 combinedPosition;
    [SerializeField]
    List<Material> materials = new List<Material>();
    /// <summary>
    /// Each entry is (first vertex, end vertex exclusive) of one sub-mesh in the combined mesh,
    /// filled by CombineMeshes(MeshFilter[]) and read by CreateSubMeshFromData as a start and a
    /// count.
    /// </summary>
    [SerializeField]
    List<Vector2Int> subMeshEndPoints = new List<Vector2Int>();

    /// <summary>
    /// Source objects; index 0 also supplies the material, or the parent, for several of the
    /// combined objects.
    /// </summary>
    [SerializeField]
    List<GameObject> objectsToCombine = new List<GameObject>();

    [SerializeField]
    Material combinedMaterial;


    [Header("Test Data")]
    [SerializeField]
    MeshData meshData = new MeshData();


    /// <summary>
    /// Fills verts, tris and normals with a single merged, indexed mesh measured from the group
    /// centre, without creating any object.
    /// </summary>
    private void GetCombinedMeshData()
    {
        List<Vector3> verticies = new List<Vector3>();
        List<int> triangles = new List<int>();
        List<Vector3> n = new List<Vector3>();

        Vector3 center = Vector3.zero;

        foreach (var go in objectsToCombine)
        {
            center += go.transform.position;
        }
        // The centre is the plain average, e.g. objects at (0,0,0) and (4,0,2) give (2,0,1).
        center /= objectsToCombine.Count;

        for (int i = 0; i < objectsToCombine.Count; i++)
        {
            // The shift makes the position read next relative to the centre; it is undone at the
            // end of the loop, so the scene ends as it began.
            objectsToCombine[i].transform.position -= center;

            Vector3 referencePos = objectsToCombine[i].transform.position;

            MeshFilter mf = objectsToCombine[i].GetComponent<MeshFilter>();

            // Indices of this mesh must point past every vertex already added: if the first mesh
            // had 24 vertices, index 0 of the second becomes 24.
            int verticiesIndexOffset = verticies.Count;

            foreach (Vector3 v in mf.mesh.vertices)
            {
                Vector3 vert = v;
                // Scale is applied per axis, then rotation, as Unity orders them.
                vert.x *= objectsToCombine[i].transform.lossyScale.x;
                vert.y *= objectsToCombine[i].transform.lossyScale.y;
                vert.z *= objectsToCombine[i].transform.lossyScale.z;
                vert = objectsToCombine[i].transform.rotation * vert;
                verticies.Add(vert + referencePos);
            }
            foreach (int index in mf.mesh.triangles)
            {
                triangles.Add(index + verticiesIndexOffset);
            }
            // Normals are rotated but not scaled. The lambda captures i, but AddRange runs it at
            // once, so it uses this iteration's transform.
            n.AddRange(mf.mesh.normals.Select(x => objectsToCombine[i].transform.rotation * x));
            objectsToCombine[i].transform.position += center;

        }

        combinedPosition = center;

        verts = verticies.ToArray();
        tris = triangles.ToArray();
        normals = n.ToArray();
    }

    /// <summary>
    /// Repeats GetCombinedMeshData's merge, then puts the result on a new object with a single
    /// sub-mesh.
    /// </summary>
    private void CombineMeshs()
    {
        GameObject combinedMesh = new GameObject("CombinedMesh");
        var meshFilter = combinedMesh.AddComponent<MeshFilter>();
        meshFilter.mesh = new Mesh();
        var meshRend = combinedMesh.AddComponent<MeshRenderer>();
        // Only the first object's material is used for the whole merged mesh.
        meshRend.material = objectsToCombine[0].GetComponent<MeshRenderer>().material;

        List<Vector3> verticies = new List<Vector3>();
        List<int> triangles = new List<int>();
        List<Vector3> n = new List<Vector3>();

        Vector3 center = Vector3.zero;

        foreach (var go in objectsToCombine)
        {
            center += go.transform.position;
        }
        center /= objectsToCombine.Count;

        for (int i = 0; i < objectsToCombine.Count; i++)
        {
            objectsToCombine[i].transform.position -= center;

            Vector3 referencePos = objectsToCombine[i].transform.position;

            MeshFilter mf = objectsToCombine[i].GetComponent<MeshFilter>();

            int verticiesIndexOffset = verticies.Count;

            foreach (Vector3 v in mf.mesh.vertices)
            {
                Vector3 vert = v;
                vert.x *= objectsToCombine[i].transform.lossyScale.x;
                vert.y *= objectsToCombine[i].transform.lossyScale.y;
                vert.z *= objectsToCombine[i].transform.lossyScale.z;
                vert = objectsToCombine[i].transform.rotation * vert;
                verticies.Add(vert + referencePos);
            }
            foreach (int index in mf.mesh.triangles)
            {
                triangles.Add(index + verticiesIndexOffset);
            }
            n.AddRange(mf.mesh.normals.Select(x => objectsToCombine[i].transform.rotation * x));
            objectsToCombine[i].transform.position += center;
        }

        // Vertices were built relative to the centre, so placing the new object there puts every
        // vertex back at its original world position.
        combinedMesh.transform.position = center;

        verts = verticies.ToArray();
        tris = triangles.ToArray();
        normals = n.ToArray();

        // Vertices are assigned before triangles because Unity checks each index against the
        // current vertex count.
        meshFilter.mesh.vertices = verts;
        meshFilter.mesh.triangles = tris;
        meshFilter.mesh.normals = normals;
        meshFilter.mesh.RecalculateBounds();

    }

    /// <summary>
    /// Merges the objects into one mesh with one sub-mesh per object, each drawn with that object's
    /// first material.
    /// </summary>
    private void CombineIntoSubMeshs()
    {
        // Objects without a MeshFilter are dropped first, using Unity's implicit true or false
        // test on the component, so later GetComponent calls find a filter.
        objectsToCombine = objectsToCombine.Where(x => x.GetComponent<MeshFilter>()).ToList();

        GameObject combinedMesh = new GameObject("Combined Sub Meshes");
        var meshFilter = combinedMesh.AddComponent<MeshFilter>();
        meshFilter.mesh = new Mesh();
        var meshRend = combinedMesh.AddComponent<MeshRenderer>();
        meshRend.materials = objectsToCombine[0].GetComponent<MeshRenderer>().materials;

        List<Vector3> verticies = new List<Vector3>();
        List<int> triangles = new List<int>();
        List<Vector3> n = new List<Vector3>();
        List<List<int>> subMeshTriangles = new List<List<int>>();

        Vector3 center = Vector3.zero;

        foreach (var go in objectsToCombine)
        {
            center += go.transform.position;
        }
        center /= objectsToCombine.Count;

        var totalSubMeshes = objectsToCombine.Sum(x => x.GetComponent<MeshFilter>().mesh.subMeshCount);
        // The sub-mesh count must be set before SetTriangles is called with index i below.
        meshFilter.mesh.subMeshCount = totalSubMeshes;

        List<Material> mats = new List<Material>();



        for (int i = 0; i < objectsToCombine.Count; i++)
        {
            objectsToCombine[i].transform.position -= center;

            Vector3 referencePos = objectsToCombine[i].transform.position;

            MeshFilter mf = objectsToCombine[i].GetComponent<MeshFilter>();

            mats.Add(objectsToCombine[i].GetComponent<MeshRenderer>().material);

            int vertexOffset = verticies.Count;

            foreach (Vector3 v in mf.mesh.vertices)
            {
                Vector3 vert = v;
                vert.x *= objectsToCombine[i].transform.lossyScale.x;
                vert.y *= objectsToCombine[i].transform.lossyScale.y;
                vert.z *= objectsToCombine[i].transform.lossyScale.z;
                vert = objectsToCombine[i].transform.rotation * vert;
                verticies.Add(vert + referencePos);
            }

            subMeshTriangles.Add(new List<int>());

            foreach (int index in mf.mesh.triangles)
            {
                triangles.Add(index + vertexOffset);
                // Sub-mesh i receives object i's triangles with the same vertex offset.
                subMeshTriangles[i].Add(index + vertexOffset);
            }
            triangles.AddRange(mf.mesh.triangles);
            n.AddRange(mf.mesh.normals);
            objectsToCombine[i].transform.position += center;
        }

        combinedMesh.transform.position = center;
        // Replaces the materials copied on creation so that material i lines up with sub-mesh i.
        meshRend.materials = mats.ToArray();

        verts = verticies.ToArray();
        tris = triangles.ToArray();
        normals = n.ToArray();

        meshFilter.mesh.vertices = verts;
        for (int i = 0; i < subMeshTriangles.Count; i++)
        {
            meshFilter.mesh.SetTriangles(subMeshTriangles[i].ToArray(), i);
        }
        meshFilter.mesh.normals = normals;
        meshFilter.mesh.RecalculateBounds();
        // Recalculating replaces the normals assigned just above.
        meshFilter.mesh.RecalculateNormals();
    }

    /// <summary>
    /// Uses Unity's CombineMeshes with each object's local-to-world matrix instead of transforming
    /// vertices by hand.
    /// </summary>
    private void CombineMethod2()
    {
        // With fewer than two objects nothing is built and the shared arrays are left as they
        // were.
        if (objectsToCombine.Count < 2) return;

        List<MeshFilter> meshFilters = new List<MeshFilter>();
        List<CombineInstance> combine = new List<CombineInstance>();

        Vector3 center = Vector3.zero;

        foreach (var go in objectsToCombine)
        {
            center += go.transform.position;
        }
        center /= objectsToCombine.Count;

        foreach (GameObject go in objectsToCombine)
        {
            MeshFilter mf;

            // Objects without a MeshFilter are skipped here but still count towards the centre.
            if (go.TryGetComponent(out mf))
            {
                // The matrix is read while the object is shifted, so the vertices come out
                // relative to the centre; Matrix4x4 is a struct, so restoring the position
                // afterwards does not change the stored copy.
                go.transform.position -= center;
                meshFilters.Add(mf);
                CombineInstance ci = new CombineInstance();
                ci.mesh = mf.sharedMesh;
                ci.transform = mf.transform.localToWorldMatrix;
                combine.Add(ci);
                go.transform.position += center;
            }
        }

        Mesh mesh = new Mesh();
        mesh.name = "New Mesh";

        GameObject combinedMesh = new GameObject("New Object");
        combinedMesh.transform.SetParent(objectsToCombine[0].transform.parent);
        combinedMesh.transform.position = center;

        MeshFilter meshFilter = combinedMesh.AddComponent<MeshFilter>();
        MeshRenderer mr = combinedMesh.AddComponent<MeshRenderer>();
        mr.sharedMaterial = objectsToCombine[0].GetComponent<MeshRenderer>().sharedMaterial;

        // Called with no flags, CombineMeshes merges everything into one sub-mesh, which matches
        // the single shared material.
        mesh.CombineMeshes(combine.ToArray());

        meshFilter.sharedMesh = mesh;

        if (!combinedMesh.TryGetComponent(out MeshCollider mc))
        {
            combinedMesh.AddComponent<MeshCollider>();
        }

        verts = mesh.vertices;
        tris = mesh.triangles;
        normals = mesh.normals;
    }

    /// <summary>
    /// Rebuilds a mesh from the verts, tris and normals that an earlier combine left in the fields,
    /// using combinedMaterial.
    /// </summary>
    private void CreateDuplicateFromData()
    {
        GameObject combinedMesh = new GameObject("CombinedMesh");
        var meshFilter = combinedMesh.AddComponent<MeshFilter>();
        meshFilter.mesh = new Mesh();
        var meshRend = combinedMesh.AddComponent<MeshRenderer>();
        meshRend.material = combinedMaterial;

        // 16-bit indices can address vertices 0 to 65535, so a mesh with more than 65536 vertices
        // needs 32-bit indices.
        if (verts.Length > 65536)
        {
            meshFilter.mesh.indexFormat = IndexFormat.UInt32;
        }

        meshFilter.mesh.vertices = verts;
        meshFilter.mesh.triangles = tris;
        meshFilter.mesh.normals = normals;
        meshFilter.mesh.RecalculateBounds();
    }

    /// <summary>
    /// The overload called below clears and refills the materials field, so the renderer's
    /// materials are read after it to line up one material per sub-mesh.
    /// </summary>
    private void CombineMeshes()
    {
        MeshFilter[] meshFilters = objectsToCombine.Select(o => o.GetComponent<MeshFilter>()).ToArray();

        Mesh combinedMesh = CombineMeshes(meshFilters);
        combinedMesh.RecalculateBounds();
        combinedMesh.RecalculateNormals();
        combinedMesh.RecalculateTangents();

        GameObject combinedObject = new GameObject("CombinedMesh");
        MeshFilter combinedMeshFilter = combinedObject.AddComponent<MeshFilter>();
        combinedMeshFilter.sharedMesh = combinedMesh;

        MeshRenderer combinedMeshRenderer = combinedObject.AddComponent<MeshRenderer>();
        combinedMeshRenderer.materials = materials.ToArray();
    }

    /// <summary>
    /// Splits every source sub-mesh into its own unindexed copy and combines them without merging,
    /// so the result has one sub-mesh per source sub-mesh. It also records their vertex ranges,
    /// fills meshData and deactivates each source object it uses.
    /// </summary>
    private Mesh CombineMeshes(MeshFilter[] meshFilters)
    {
        List<CombineInstance> combineInstances = new List<CombineInstance>();
        List<Material> mats = new List<Material>();
        int vertexOffset = 0;
        // The shared lists are cleared so that repeated calls do not append to older results.
        subMeshEndPoints.Clear();
        materials.Clear();
        meshData.subMeshEndPoints = new List<int>();

        for (int i = 0; i < meshFilters.Length; i++)
        {
            // Objects with no mesh are skipped before the deactivation step, so they stay active.
            if (meshFilters[i].sharedMesh == null)
            {
                continue; // Skip if the mesh is missing
            }

            // mats gathers every material of each renderer for the colour list, while the
            // materials field gets one entry per sub-mesh below.
            mats.AddRange(meshFilters[i].GetComponent<MeshRenderer>().materials);

            // Iterate through the submeshes
            for (int j = 0; j < meshFilters[i].sharedMesh.subMeshCount; j++)
            {
                CombineInstance ci = new CombineInstance();
                ci.mesh = GetSubmesh(meshFilters[i].mesh, j);    // Use a copy of the submesh

                materials.Add(meshFilters[i].GetComponent<MeshRenderer>().materials[j]);

                ci.transform = meshFilters[i].transform.localToWorldMatrix;
                combineInstances.Add(ci);
                // Because each copy is unindexed, its vertex count equals its index count:
                // sub-meshes of 36 and 24 indices give (0,36) and (36,60).
                subMeshEndPoints.Add(new Vector2Int(vertexOffset, vertexOffset + ci.mesh.vertexCount));
                vertexOffset += ci.mesh.vertexCount;

            }

            meshFilters[i].gameObject.SetActive(false);
        }

        Mesh combinedMesh = new Mesh();
        // 32-bit indices are set before combining so the total can pass 65535 vertices.
        combinedMesh.indexFormat = IndexFormat.UInt32;
        // false keeps the sub-meshes separate, and true applies each instance's matrix to its
        // vertices.
        combinedMesh.CombineMeshes(combineInstances.ToArray(), false, true);
        combinedMesh.subMeshCount = combineInstances.Count;

        verts = combinedMesh.vertices;
        tris = combinedMesh.triangles;
        normals = combinedMesh.normals;

        meshData.verts = combinedMesh.vertices;
        meshData.tris = combinedMesh.triangles;
        // Each material's _Color becomes a "#RRGGBBAA" string, e.g. opaque red gives "#FF0000FF".
        meshData.colors = mats.Select(m => "#" + ColorUtility.ToHtmlStringRGBA(m.GetColor("_Color"))).ToList();

        // The pairs are flattened, so (0,36),(36,60) becomes [0,36,36,60].
        foreach (var point in subMeshEndPoints)
        {
            meshData.subMeshEndPoints.Add(point.x);
            meshData.subMeshEndPoints.Add(point.y);
        }

        return combinedMesh;
    }

    /// <summary>
    /// Runs the same sub-mesh split and combine as CombineMeshes(MeshFilter[]) but creates no
    /// object and deactivates nothing; it also stores UVs and PNG textures in meshData.
    /// </summary>
    private void GetCombinedSubMeshData()
    {
        MeshFilter[] meshFilters = objectsToCombine.Select(o => o.GetComponent<MeshFilter>()).ToArray();

        List<CombineInstance> combineInstances = new List<CombineInstance>();

        List<Material> mats = new List<Material>();
        List<int> subMeshPoints = new List<int>();
        List<Vector2> uvs = new List<Vector2>();


        int vertexOffset = 0;

        for (int i = 0; i < meshFilters.Length; i++)
        {
            if (meshFilters[i].sharedMesh == null)
            {
                continue; // Skip if the mesh is missing
            }

            mats.AddRange(meshFilters[i].GetComponent<MeshRenderer>().materials);

            // One UV is taken per entry of the mesh's triangle list, the same per-index layout as
            // the unindexed GetSubmesh copies.
            for (int k = 0; k < meshFilters[i].mesh.triangles.Length; k++)
            {
                uvs.Add(meshFilters[i].mesh.uv[meshFilters[i].mesh.triangles[k]]); 
            }

            // Iterate through the submeshes
            for (int j = 0; j < meshFilters[i].sharedMesh.subMeshCount; j++)
            {
                CombineInstance ci = new CombineInstance();

                ci.mesh = GetSubmesh(meshFilters[i].mesh, j);    // Use a copy of the submesh

                ci.transform = meshFilters[i].transform.localToWorldMatrix;
                combineInstances.Add(ci);
                subMeshPoints.Add(vertexOffset);
                subMeshPoints.Add(vertexOffset + ci.mesh.vertexCount);
                vertexOffset += ci.mesh.vertexCount;
                
            }
        }

        Mesh combinedMesh = new Mesh();
        combinedMesh.indexFormat = IndexFormat.UInt32;
        combinedMesh.CombineMeshes(combineInstances.ToArray(), false, true);
        combinedMesh.subMeshCount = combineInstances.Count;

        verts = combinedMesh.vertices;
        tris = combinedMesh.triangles;

        meshData.verts = combinedMesh.vertices;
        meshData.tris = combinedMesh.triangles;
        meshData.colors = mats.Select(m => "#" + ColorUtility.ToHtmlStringRGBA(m.GetColor("_Color"))).ToList();

        meshData.textures = new List<byte[]>();
        meshData.uvs = uvs.ToArray();

        // textures stays parallel to mats and colours; a null entry keeps the positions aligned
        // when a material has no _MainTex.
        for (int i = 0; i < mats.Count; i++)
        {
            if (mats[i].GetTexture("_MainTex") != null)
            {
                // The texture is first copied into a readable Texture2D, because EncodeToPNG needs
                // readable pixel data.
                Texture2D tex = DuplicateTexture(mats[i].GetTexture("_MainTex") as Texture2D);
                meshData.textures.Add(tex.EncodeToPNG());
            }
            else
            {
                meshData.textures.Add(null);
            }
        }

        meshData.subMeshEndPoints = subMeshPoints;
    }

    /// <summary>
    /// Merges the objects by the manual transform path into meshData, keeping shared vertices, and
    /// also records UVs, colours, textures and sub-mesh ranges.
    /// </summary>
    private void AdaptedGetMeshData()
    {
        MeshFilter[] meshFilters = objectsToCombine.Select(o => o.GetComponent<MeshFilter>()).ToArray();

        List<Vector3> verticies = new List<Vector3>();
        List<int> triangles = new List<int>();
        List<Vector3> n = new List<Vector3>();
        List<int> subMeshPoints = new List<int>();
        List<Vector2> uvs = new List<Vector2>();

        int vertexOffset = 0;

        Vector3 center = Vector3.zero;

        foreach (var go in objectsToCombine)
        {
            center += go.transform.position;
        }
        center /= objectsToCombine.Count;

        materials.Clear();

        for (int i = 0; i < meshFilters.Length; i++)
        {
            objectsToCombine[i].transform.position -= center;
            // meshFilters was built from objectsToCombine in the same order, so this reads the
            // position of the object just shifted.
            Vector3 referencePos = meshFilters[i].transform.position;
            int verticiesIndexOffset = verticies.Count;
            materials.AddRange(meshFilters[i].GetComponent<MeshRenderer>().materials);

            
            foreach (Vector3 v in meshFilters[i].mesh.vertices)
            {
                Vector3 vert = v;
                vert.x *= meshFilters[i].transform.lossyScale.x;
                vert.y *= meshFilters[i].transform.lossyScale.y;
                vert.z *= meshFilters[i].transform.lossyScale.z;
                // Rotation is applied after scale, matching Unity's order of scale, then rotate,
                // then translate.
                vert = meshFilters[i].transform.rotation * vert;
                verticies.Add(vert + referencePos);
            }

            foreach (int index in meshFilters[i].mesh.triangles)
            {
                triangles.Add(index + verticiesIndexOffset);
            }

            n.AddRange(meshFilters[i].mesh.normals.Select(x => x).ToList());

            meshFilters[i].transform.position += center;

            uvs.AddRange(meshFilters[i].mesh.uv);

            // Each range's length is the sub-mesh's index count, because a GetSubmesh copy has one
            // vertex per index; the copy is built twice per sub-mesh.
            for (int j = 0; j < meshFilters[i].sharedMesh.subMeshCount; j++)
            {
                subMeshPoints.Add(vertexOffset);
                subMeshPoints.Add(vertexOffset + GetSubmesh(meshFilters[i].mesh, j).vertexCount);
                vertexOffset += GetSubmesh(meshFilters[i].mesh, j).vertexCount;
            }
        }

        meshData.verts = verticies.ToArray();
        meshData.tris = triangles.ToArray();
        meshData.colors = materials.Select(m => "#" + ColorUtility.ToHtmlStringRGBA(m.GetColor("_Color"))).ToList();
        meshData.textures = new List<byte[]>();

        meshData.uvs = uvs.ToArray();


        for (int i = 0; i < materials.Count; i++)
        {
            if (materials[i].GetTexture("_MainTex") != null)
            {
                Texture2D tex = DuplicateTexture(materials[i].GetTexture("_MainTex") as Texture2D);
                meshData.textures.Add(tex.EncodeToPNG());
            }
            else
            {
                meshData.textures.Add(null);
            }
        }

        meshData.subMeshEndPoints = subMeshPoints;
    }

    /// <summary>
    /// Copies a texture through the GPU into a new Texture2D whose pixels can be read on the CPU.
    /// </summary>
    private Texture2D DuplicateTexture(Texture2D source)
    {
        RenderTexture renderTex = RenderTexture.GetTemporary(
                    source.width,
                    source.height,
                    0,
                    RenderTextureFormat.ARGBHalf,
                    RenderTextureReadWrite.Linear);

        Graphics.Blit(source, renderTex);
        RenderTexture previous = RenderTexture.active;
        // ReadPixels reads from the active render texture, so it is switched in before the read
        // and the previous one restored afterwards.
        RenderTexture.active = renderTex;
        Texture2D readableText = new Texture2D(source.width, source.height);
        readableText.ReadPixels(new Rect(0, 0, renderTex.width, renderTex.height), 0, 0);
        readableText.Apply();
        
        RenderTexture.active = previous;
        // The temporary render texture goes back to Unity's pool once the pixels are in the
        // Texture2D.
        RenderTexture.ReleaseTemporary(renderTex);
        return readableText;
    }

    /// <summary>
    /// Returns an unindexed copy holding only the positions of one sub-mesh, or null for an index
    /// out of range. Every index gets its own vertex: triangles [0,1,2,2,1,3] over four vertices
    /// give six vertices and indices 0 to 5.
    /// </summary>
    public Mesh GetSubmesh(Mesh aMesh, int aSubMeshIndex)
    {
        if (aSubMeshIndex < 0 || aSubMeshIndex >= aMesh.subMeshCount)
        {
            return null;
        }

        int[] indices = aMesh.GetTriangles(aSubMeshIndex);
        Vector3[] vertices = aMesh.vertices;
        List<int> newIndices = new List<int>(indices.Length);
        List<Vector3> newVertices = new List<Vector3>(indices.Length);
        for (int i = 0; i < indices.Length; i++)
        {
            newVertices.Add(vertices[indices[i]]);
            newIndices.Add(i);
        }

        Mesh subMesh = new Mesh();
        // Here the limit is 65536 or more, one step lower than in CreateDuplicateFromData.
        if (newVertices.Count >= 65536)
        {
            subMesh.indexFormat = IndexFormat.UInt32;
        }

        subMesh.vertices = newVertices.ToArray();
        subMesh.triangles = newIndices.ToArray();

        return subMesh;
    }

    /// <summary>
    /// Rebuilds a multi-material mesh from verts, tris, subMeshEndPoints and materials as left by
    /// CombineMeshes(MeshFilter[]).
    /// </summary>
    private void CreateSubMeshFromData()
    {
        List<SubMeshDescriptor> subMeshDescriptors = new List<SubMeshDescriptor>();

        for (int i = 0; i < subMeshEndPoints.Count; i++)
        {
            // Each (start, end) pair becomes a descriptor of start and length: (36,60) gives start
            // 36 and 24 indices.
            SubMeshDescriptor smd = new SubMeshDescriptor(subMeshEndPoints[i].x, 
                subMeshEndPoints[i].y - subMeshEndPoints[i].x);
            subMeshDescriptors.Add(smd);
        }


        Mesh mesh = new Mesh();
        
        if (verts.Length >= 65536)
        {
            mesh.indexFormat = IndexFormat.UInt32;
        }

        mesh.vertices = verts;
        mesh.triangles = tris;
        mesh.subMeshCount = subMeshDescriptors.Count;
        mesh.SetSubMeshes(subMeshDescriptors.ToArray());
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();

        GameObject combinedMesh = new GameObject("Combined Mesh From Data");
        var meshFilter = combinedMesh.AddComponent<MeshFilter>();
        meshFilter.sharedMesh = mesh;

        var meshRend = combinedMesh.AddComponent<MeshRenderer>();
        meshRend.materials = materials.ToArray();

    }

    /// <summary>
    /// Rebuilds a mesh and a fresh material per colour from meshData alone, so it can run on data
    /// produced elsewhere.
    /// </summary>
    private void BuildFromMeshData()
    {
        List<SubMeshDescriptor> subMeshDescriptors = new List<SubMeshDescriptor>();

        // Entries are read two at a time, and integer division ignores an odd trailing entry:
        // [0,36,36,60] gives descriptors (0,36) and (36,24).
        for (int i = 0; i < meshData.subMeshEndPoints.Count/2; i++)
        {
            SubMeshDescriptor smd = new SubMeshDescriptor(meshData.subMeshEndPoints[2 * i],
                meshData.subMeshEndPoints[2 * i + 1] - meshData.subMeshEndPoints[2 * i]);
            subMeshDescriptors.Add(smd);
        }


        Mesh mesh = new Mesh();
        
        if (meshData.verts != null && meshData.verts.Length >= 65536)
        {
            mesh.indexFormat = IndexFormat.UInt32;
        }

        mesh.vertices = meshData.verts;
        mesh.triangles = meshData.tris;
        mesh.subMeshCount = subMeshDescriptors.Count;
        mesh.uv = meshData.uvs;
        mesh.SetSubMeshes(subMeshDescriptors.ToArray());
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();

        GameObject combinedMesh = new GameObject("Combined Mesh From Data");
        var meshFilter = combinedMesh.AddComponent<MeshFilter>();
        meshFilter.sharedMesh = mesh;
        

        var meshRend = combinedMesh.AddComponent<MeshRenderer>();

        Material[] mat = new Material[meshData.colors.Count];

        for (int i = 0; i < meshData.colors.Count; i++)
        {
            // Each colour gets a new Standard material, since meshData stores no shader.
            Material m = new Material(Shader.Find("Standard"));
            Color color;
            // Parses the "#RRGGBBAA" strings written by ToHtmlStringRGBA.
            ColorUtility.TryParseHtmlString(meshData.colors[i], out color);
            m.SetColor("_Color", color);

            mat[i] = m;

            // textures is indexed by the same i; a missing or short list means no texture.
            if (meshData.textures != null && i < meshData.textures.Count && meshData.textures[i] != null)
            {
                // The 2×2 size is only a starting point, because LoadImage resizes the texture to
                // the stored PNG.
                Texture2D tex = new Texture2D(2, 2);
                tex.LoadImage(meshData.textures[i]);
                m.SetTexture("_MainTex", tex);
            }
        }

        // Material i is drawn on sub-mesh i, so the colour order must match the range order.
        meshRend.materials = mat;


    }

    /// <summary>
    /// Plain serializable record: subMeshEndPoints holds flat start/end vertex pairs, colours holds
    /// hex strings, and textures holds PNG bytes or null, parallel to colours.
    /// </summary>
    [System.Serializable]
    public class MeshData
    {
        [SerializeField]
        bool showData;

        public Vector3[] verts;
        public int[] tris;
        public List<string> colors;
        public List<byte[]> textures;
        public List<int> subMeshEndPoints;
        public Vector2[] uvs;
        
    }
}
