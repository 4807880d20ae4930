// Stand-in for UnityEngine.Mesh (Unity engine): vertex data, one index buffer cut into sub-meshes, bounds,
// normals and tangents computed for real, CombineMeshes merging the instances' data; nothing is uploaded to a GPU.
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        Vector3[] m_Normals = new Vector3[0];
        Vector4[] m_Tangents = new Vector4[0];
        Vector2[] m_UV = new Vector2[0];
        Color[] m_Colors = new Color[0];
        List<int> m_Indices = new List<int>();
        List<SubMeshDescriptor> m_SubMeshes = new List<SubMeshDescriptor>();
        IndexFormat m_IndexFormat = IndexFormat.UInt16;
        Bounds m_Bounds;

        public Mesh()
        {
        }

        public IndexFormat indexFormat
        {
            get { return m_IndexFormat; }
            set { m_IndexFormat = value; }
        }

        public int vertexCount { get { return m_Vertices.Length; } }

        public Bounds bounds
        {
            get { return m_Bounds; }
            set { m_Bounds = value; }
        }

        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set
            {
                Vector3[] v = value ?? new Vector3[0];
                if (m_IndexFormat == IndexFormat.UInt16 && v.Length > 65535)
                {
                    Debug.LogError("Mesh.vertices is too large. A mesh may not have more than 65535 vertices with 16-bit index format.");
                    return;
                }
                int old = m_Vertices.Length;
                m_Vertices = (Vector3[])v.Clone();
                if (old != m_Vertices.Length)
                {
                    ResizeAttribute(ref m_Normals);
                    ResizeAttribute(ref m_Tangents);
                    ResizeAttribute(ref m_UV);
                    ResizeAttribute(ref m_Colors);
                }
            }
        }

        void ResizeAttribute<T>(ref T[] attribute)
        {
            if (attribute.Length != 0) Array.Resize(ref attribute, m_Vertices.Length);
        }

        T[] CheckedAttribute<T>(T[] value, string what)
        {
            if (value == null || value.Length == 0) return new T[0];
            if (value.Length != m_Vertices.Length)
            {
                Debug.LogError("Mesh." + what + " is out of bounds. The supplied array needs to be the same size as the Mesh.vertices array.");
                return null;
            }
            return (T[])value.Clone();
        }

        public Vector3[] normals
        {
            get { return (Vector3[])m_Normals.Clone(); }
            set { m_Normals = CheckedAttribute(value, "normals") ?? m_Normals; }
        }

        public Vector4[] tangents
        {
            get { return (Vector4[])m_Tangents.Clone(); }
            set { m_Tangents = CheckedAttribute(value, "tangents") ?? m_Tangents; }
        }

        public Vector2[] uv
        {
            get { return (Vector2[])m_UV.Clone(); }
            set { m_UV = CheckedAttribute(value, "uv") ?? m_UV; }
        }

        public Color[] colors
        {
            get { return (Color[])m_Colors.Clone(); }
            set { m_Colors = CheckedAttribute(value, "colors") ?? m_Colors; }
        }

        // ---- indices and sub-meshes ----

        public int subMeshCount
        {
            get { return m_SubMeshes.Count; }
            set
            {
                if (value < 0) value = 0;
                while (m_SubMeshes.Count > value) m_SubMeshes.RemoveAt(m_SubMeshes.Count - 1);
                while (m_SubMeshes.Count < value) m_SubMeshes.Add(new SubMeshDescriptor(m_Indices.Count, 0));
            }
        }

        bool IndicesInRange(int[] indices)
        {
            foreach (int i in indices)
            {
                if (i < 0 || i >= m_Vertices.Length) return false;
            }
            return true;
        }

        public int[] triangles
        {
            get
            {
                List<int> all = new List<int>();
                for (int s = 0; s < m_SubMeshes.Count; s++)
                {
                    if (m_SubMeshes[s].topology == MeshTopology.Triangles) all.AddRange(GetIndices(s));
                }
                return all.ToArray();
            }
            set
            {
                int[] tris = value ?? new int[0];
                if (tris.Length % 3 != 0)
                {
                    Debug.LogError("Failed setting triangles. The number of supplied triangle indices must be a multiple of 3.");
                    return;
                }
                if (!IndicesInRange(tris))
                {
                    Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices.");
                    return;
                }
                m_Indices = new List<int>(tris);
                m_SubMeshes.Clear();
                m_SubMeshes.Add(new SubMeshDescriptor(0, tris.Length, MeshTopology.Triangles));
                RecalculateBounds();
            }
        }

        internal int[] GetIndices(int submesh)
        {
            if (submesh < 0 || submesh >= m_SubMeshes.Count)
            {
                Debug.LogError("Failed getting indices. Submesh index is out of bounds.");
                return new int[0];
            }
            SubMeshDescriptor d = m_SubMeshes[submesh];
            int start = Math.Min(d.indexStart, m_Indices.Count);
            int count = Math.Max(0, Math.Min(d.indexCount, m_Indices.Count - start));
            int[] result = new int[count];
            for (int i = 0; i < count; i++) result[i] = m_Indices[start + i];
            return result;
        }

        public int[] GetTriangles(int submesh)
        {
            if (submesh >= 0 && submesh < m_SubMeshes.Count && m_SubMeshes[submesh].topology != MeshTopology.Triangles) return new int[0];
            return GetIndices(submesh);
        }

        public void SetTriangles(int[] triangles, int submesh)
        {
            SetIndices(triangles, MeshTopology.Triangles, submesh);
        }

        public void SetIndices(int[] indices, MeshTopology topology, int submesh)
        {
            indices = indices ?? new int[0];
            if (submesh < 0 || submesh >= Math.Max(1, m_SubMeshes.Count))
            {
                Debug.LogError("Failed setting triangles. Submesh index is out of bounds.");
                return;
            }
            if (!IndicesInRange(indices))
            {
                Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices.");
                return;
            }
            if (m_SubMeshes.Count == 0) m_SubMeshes.Add(new SubMeshDescriptor(0, 0));
            SubMeshDescriptor old = m_SubMeshes[submesh];
            int start = Math.Min(old.indexStart, m_Indices.Count);
            int count = Math.Max(0, Math.Min(old.indexCount, m_Indices.Count - start));
            m_Indices.RemoveRange(start, count);
            m_Indices.InsertRange(start, indices);
            int shift = indices.Length - count;
            for (int s = 0; s < m_SubMeshes.Count; s++)
            {
                SubMeshDescriptor d = m_SubMeshes[s];
                if (s == submesh)
                {
                    d = new SubMeshDescriptor(start, indices.Length, topology);
                }
                else if (d.indexStart > start || (d.indexStart == start && s > submesh))
                {
                    d.indexStart += shift;
                }
                m_SubMeshes[s] = d;
            }
            RecalculateBounds();
        }

        /// <summary>
        /// Both overloads take the descriptors as given, with no range check and no bounds update.
        /// Unity checks them against the index buffer and by default recalculates bounds.
        /// </summary>
        public void SetSubMeshes(SubMeshDescriptor[] desc)
        {
            m_SubMeshes = new List<SubMeshDescriptor>(desc ?? new SubMeshDescriptor[0]);
        }

        public void SetSubMeshes(List<SubMeshDescriptor> desc)
        {
            m_SubMeshes = new List<SubMeshDescriptor>(desc ?? new List<SubMeshDescriptor>());
        }

        // ---- whole-mesh operations ----

        public void Clear()
        {
            m_Vertices = new Vector3[0];
            m_Normals = new Vector3[0];
            m_Tangents = new Vector4[0];
            m_UV = new Vector2[0];
            m_Colors = new Color[0];
            m_Indices.Clear();
            m_SubMeshes.Clear();
            m_Bounds = new Bounds();
        }

        public void MarkDynamic()
        {
        }

        /// <summary>
        /// Does nothing here, unlike Unity, where Optimize reorders the vertex and index data for
        /// the GPU.
        /// </summary>
        public void Optimize()
        {
        }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0)
            {
                m_Bounds = new Bounds();
                return;
            }
            Vector3 min = m_Vertices[0], max = m_Vertices[0];
            foreach (Vector3 v in m_Vertices)
            {
                min = Vector3.Min(min, v);
                max = Vector3.Max(max, v);
            }
            m_Bounds = new Bounds((min + max) * 0.5f, max - min);
        }

        // Area-weighted face normals summed at each vertex the faces use.
        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[m_Vertices.Length];
            ForEachTriangle((a, b, c) =>
            {
                Vector3 face = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
                n[a] += face;
                n[b] += face;
                n[c] += face;
            });
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            m_Normals = n;
        }

        // Tangents from the uv directions of each triangle, orthogonalised against the normals.
        public void RecalculateTangents()
        {
            int count = m_Vertices.Length;
            if (m_Normals.Length != count) RecalculateNormals();
            Vector3[] tan = new Vector3[count];
            Vector3[] bitan = new Vector3[count];
            if (m_UV.Length == count)
            {
                ForEachTriangle((a, b, c) =>
                {
                    Vector3 e1 = m_Vertices[b] - m_Vertices[a], e2 = m_Vertices[c] - m_Vertices[a];
                    Vector2 d1 = m_UV[b] - m_UV[a], d2 = m_UV[c] - m_UV[a];
                    float r = d1.x * d2.y - d2.x * d1.y;
                    if (Mathf.Abs(r) < 1e-12f) return;
                    r = 1f / r;
                    Vector3 sdir = (e1 * d2.y - e2 * d1.y) * r;
                    Vector3 tdir = (e2 * d1.x - e1 * d2.x) * r;
                    tan[a] += sdir; tan[b] += sdir; tan[c] += sdir;
                    bitan[a] += tdir; bitan[b] += tdir; bitan[c] += tdir;
                });
            }
            Vector4[] result = new Vector4[count];
            for (int i = 0; i < count; i++)
            {
                Vector3 n = m_Normals[i];
                Vector3 t = tan[i] - n * Vector3.Dot(n, tan[i]);
                if (t.sqrMagnitude < 1e-12f)
                {
                    t = Vector3.Cross(n, Mathf.Abs(n.y) < 0.99f ? Vector3.up : Vector3.right);
                }
                t = t.normalized;
                float w = Vector3.Dot(Vector3.Cross(n, t), bitan[i]) < 0f ? -1f : 1f;
                result[i] = new Vector4(t.x, t.y, t.z, w);
            }
            m_Tangents = result;
        }

        void ForEachTriangle(Action<int, int, int> action)
        {
            for (int s = 0; s < m_SubMeshes.Count; s++)
            {
                if (m_SubMeshes[s].topology != MeshTopology.Triangles) continue;
                int[] idx = GetIndices(s);
                for (int i = 0; i + 2 < idx.Length; i += 3)
                {
                    if (idx[i] < m_Vertices.Length && idx[i + 1] < m_Vertices.Length && idx[i + 2] < m_Vertices.Length)
                    {
                        action(idx[i], idx[i + 1], idx[i + 2]);
                    }
                }
            }
        }

        public void CombineMeshes(CombineInstance[] combine) { CombineMeshes(combine, true, true, false); }
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes) { CombineMeshes(combine, mergeSubMeshes, true, false); }
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices) { CombineMeshes(combine, mergeSubMeshes, useMatrices, false); }

        // Appends each instance's sub-mesh (its vertices moved by its matrix when useMatrices) into this
        // mesh: one sub-mesh in all when merging, else one per instance.
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices, bool hasLightmapData)
        {
            // hasLightmapData is ignored here. Unity uses it to apply each instance's lightmap
            // scale and offset to the lightmap uvs.
            List<Vector3> verts = new List<Vector3>();
            List<Vector3> norms = new List<Vector3>();
            List<Vector4> tans = new List<Vector4>();
            List<Vector2> uvs = new List<Vector2>();
            List<Color> cols = new List<Color>();
            bool anyNormals = false, anyTangents = false, anyUV = false, anyColors = false;
            List<int> indices = new List<int>();
            List<SubMeshDescriptor> subs = new List<SubMeshDescriptor>();
            combine = combine ?? new CombineInstance[0];
            for (int k = 0; k < combine.Length; k++)
            {
                CombineInstance ci = combine[k];
                Mesh m = ci.mesh;
                if (m == null)
                {
                    Debug.LogError("Combine mesh instance " + k + " is null.");
                    continue;
                }
                if (ci.subMeshIndex < 0 || ci.subMeshIndex >= m.subMeshCount)
                {
                    Debug.LogWarning("CombineMeshes: sub-mesh index " + ci.subMeshIndex + " is out of range in mesh " + m.name + ".");
                    continue;
                }
                Matrix4x4 mat = useMatrices ? ci.transform : Matrix4x4.identity;
                Matrix4x4 normalMat = mat.inverse.transpose;
                int offset = verts.Count;
                int n = m.m_Vertices.Length;
                for (int i = 0; i < n; i++)
                {
                    verts.Add(mat.MultiplyPoint3x4(m.m_Vertices[i]));
                    norms.Add(m.m_Normals.Length == n ? normalMat.MultiplyVector(m.m_Normals[i]).normalized : Vector3.zero);
                    if (m.m_Tangents.Length == n)
                    {
                        Vector4 t = m.m_Tangents[i];
                        Vector3 td = mat.MultiplyVector(new Vector3(t.x, t.y, t.z)).normalized;
                        tans.Add(new Vector4(td.x, td.y, td.z, t.w));
                    }
                    else
                    {
                        tans.Add(Vector4.zero);
                    }
                    uvs.Add(m.m_UV.Length == n ? m.m_UV[i] : Vector2.zero);
                    cols.Add(m.m_Colors.Length == n ? m.m_Colors[i] : Color.white);
                }
                anyNormals |= m.m_Normals.Length == n && n > 0;
                anyTangents |= m.m_Tangents.Length == n && n > 0;
                anyUV |= m.m_UV.Length == n && n > 0;
                anyColors |= m.m_Colors.Length == n && n > 0;
                MeshTopology topology = m.m_SubMeshes[ci.subMeshIndex].topology;
                int[] src = m.GetIndices(ci.subMeshIndex);
                bool flip = useMatrices && mat.determinant < 0f && topology == MeshTopology.Triangles;
                int start = indices.Count;
                for (int i = 0; i < src.Length; i++)
                {
                    int j = flip && i % 3 == 1 ? i + 1 : flip && i % 3 == 2 ? i - 1 : i;
                    indices.Add(src[j] + offset);
                }
                if (mergeSubMeshes && subs.Count > 0)
                {
                    SubMeshDescriptor d = subs[0];
                    d.indexCount += src.Length;
                    subs[0] = d;
                }
                else
                {
                    subs.Add(new SubMeshDescriptor(start, src.Length, topology));
                }
            }
            if (verts.Count > 65535) m_IndexFormat = IndexFormat.UInt32;
            m_Vertices = verts.ToArray();
            m_Normals = anyNormals ? norms.ToArray() : new Vector3[0];
            m_Tangents = anyTangents ? tans.ToArray() : new Vector4[0];
            m_UV = anyUV ? uvs.ToArray() : new Vector2[0];
            m_Colors = anyColors ? cols.ToArray() : new Color[0];
            m_Indices = indices;
            m_SubMeshes = subs;
            RecalculateBounds();
        }

        internal override Object InstantiateCopy()
        {
            Mesh copy = (Mesh)base.InstantiateCopy();
            copy.m_Vertices = (Vector3[])m_Vertices.Clone();
            copy.m_Normals = (Vector3[])m_Normals.Clone();
            copy.m_Tangents = (Vector4[])m_Tangents.Clone();
            copy.m_UV = (Vector2[])m_UV.Clone();
            copy.m_Colors = (Color[])m_Colors.Clone();
            copy.m_Indices = new List<int>(m_Indices);
            copy.m_SubMeshes = new List<SubMeshDescriptor>(m_SubMeshes);
            return copy;
        }

        internal Vector3[] VerticesNoCopy { get { return m_Vertices; } }
    }
}
