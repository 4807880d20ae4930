// Stand-in helper for the Unity engine's built-in primitive meshes: cube (1 unit), sphere (radius 0.5), capsule and
// cylinder (radius 0.5, height 2, along y), plane (10 x 10 on xz) and quad (1 x 1 facing -z), built once and shared.
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class PrimitiveMeshes
    {
        static readonly Dictionary<PrimitiveType, Mesh> s_Meshes = new Dictionary<PrimitiveType, Mesh>();

        public static Mesh Get(PrimitiveType type)
        {
            Mesh m;
            if (s_Meshes.TryGetValue(type, out m) && m != null) return m;
            List<Vector3> v = new List<Vector3>();
            List<Vector2> uv = new List<Vector2>();
            List<int> t = new List<int>();
            switch (type)
            {
                case PrimitiveType.Cube: Cube(v, uv, t); break;
                case PrimitiveType.Sphere: Round(v, uv, t, 0f); break;
                case PrimitiveType.Capsule: Round(v, uv, t, 0.5f); break;
                case PrimitiveType.Cylinder: Cylinder(v, uv, t); break;
                case PrimitiveType.Plane: Grid(v, uv, t, 10, 10f, true); break;
                default: Grid(v, uv, t, 1, 1f, false); break;
            }
            m = new Mesh();
            m.name = type.ToString();
            m.vertices = v.ToArray();
            m.uv = uv.ToArray();
            m.triangles = t.ToArray();
            // No tangents are computed here, while Unity's built-in primitives carry them.
            m.RecalculateNormals();
            if (type == PrimitiveType.Sphere || type == PrimitiveType.Capsule)
            {
                // The poles' triangles have no area: the normals point away from the (half-)sphere's center instead.
                Vector3[] n = new Vector3[v.Count];
                for (int i = 0; i < n.Length; i++)
                {
                    Vector3 p = v[i];
                    float shift = type == PrimitiveType.Capsule ? (p.y > 0f ? 0.5f : p.y < 0f ? -0.5f : 0f) : 0f;
                    n[i] = new Vector3(p.x, p.y - shift, p.z).normalized;
                }
                m.normals = n;
            }
            m.RecalculateBounds();
            s_Meshes[type] = m;
            return m;
        }

        static void Quad(List<Vector3> v, List<Vector2> uv, List<int> t, Vector3 a, Vector3 b, Vector3 c, Vector3 d)
        {
            int i = v.Count;
            v.Add(a); v.Add(b); v.Add(c); v.Add(d);
            uv.Add(new Vector2(0f, 0f)); uv.Add(new Vector2(1f, 0f)); uv.Add(new Vector2(1f, 1f)); uv.Add(new Vector2(0f, 1f));
            t.Add(i); t.Add(i + 1); t.Add(i + 2);
            t.Add(i); t.Add(i + 2); t.Add(i + 3);
        }

        static void Cube(List<Vector3> v, List<Vector2> uv, List<int> t)
        {
            Vector3[] dirs = { Vector3.forward, Vector3.back, Vector3.up, Vector3.down, Vector3.right, Vector3.left };
            foreach (Vector3 n in dirs)
            {
                Vector3 side = Mathf.Abs(n.y) > 0.5f ? Vector3.right : Vector3.Cross(Vector3.up, n);
                Vector3 up = Vector3.Cross(n, side);
                Vector3 c = n * 0.5f;
                Quad(v, uv, t, c - side * 0.5f - up * 0.5f, c + side * 0.5f - up * 0.5f, c + side * 0.5f + up * 0.5f, c - side * 0.5f + up * 0.5f);
            }
        }

        // A UV sphere of radius 0.5; with stretch > 0 its halves move apart by that much each way (a capsule).
        static void Round(List<Vector3> v, List<Vector2> uv, List<int> t, float stretch)
        {
            const int rings = 16, segments = 24;
            for (int r = 0; r <= rings; r++)
            {
                float phi = Mathf.PI * r / rings;
                float y = 0.5f * Mathf.Cos(phi);
                float rad = 0.5f * Mathf.Sin(phi);
                float shift = r < rings / 2 ? stretch : r > rings / 2 ? -stretch : 0f;
                for (int s = 0; s <= segments; s++)
                {
                    float th = 2f * Mathf.PI * s / segments;
                    v.Add(new Vector3(rad * Mathf.Cos(th), y + shift, rad * Mathf.Sin(th)));
                    uv.Add(new Vector2((float)s / segments, 1f - (float)r / rings));
                }
            }
            Strip(t, rings, segments, 0);
        }

        static void Strip(List<int> t, int rows, int segments, int start)
        {
            for (int r = 0; r < rows; r++)
            {
                for (int s = 0; s < segments; s++)
                {
                    int a = start + r * (segments + 1) + s, b = a + segments + 1;
                    t.Add(a); t.Add(a + 1); t.Add(b);
                    t.Add(a + 1); t.Add(b + 1); t.Add(b);
                }
            }
        }

        static void Cylinder(List<Vector3> v, List<Vector2> uv, List<int> t)
        {
            const int segments = 24;
            for (int r = 0; r <= 1; r++)
            {
                for (int s = 0; s <= segments; s++)
                {
                    float th = 2f * Mathf.PI * s / segments;
                    v.Add(new Vector3(0.5f * Mathf.Cos(th), 1f - 2f * r, 0.5f * Mathf.Sin(th)));
                    uv.Add(new Vector2((float)s / segments, 1f - r));
                }
            }
            Strip(t, 1, segments, 0);
            for (int cap = 0; cap <= 1; cap++)
            {
                float y = cap == 0 ? 1f : -1f;
                int center = v.Count;
                v.Add(new Vector3(0f, y, 0f));
                uv.Add(new Vector2(0.5f, 0.5f));
                for (int s = 0; s <= segments; s++)
                {
                    float th = 2f * Mathf.PI * s / segments;
                    v.Add(new Vector3(0.5f * Mathf.Cos(th), y, 0.5f * Mathf.Sin(th)));
                    uv.Add(new Vector2(0.5f + 0.5f * Mathf.Cos(th), 0.5f + 0.5f * Mathf.Sin(th)));
                }
                for (int s = 0; s < segments; s++)
                {
                    t.Add(center);
                    if (cap == 0)
                    {
                        t.Add(center + s + 2);
                        t.Add(center + s + 1);
                    }
                    else
                    {
                        t.Add(center + s + 1);
                        t.Add(center + s + 2);
                    }
                }
            }
        }

        // A grid of cells: on xz facing up (plane), or on xy facing -z (quad).
        static void Grid(List<Vector3> v, List<Vector2> uv, List<int> t, int cells, float size, bool horizontal)
        {
            for (int j = 0; j <= cells; j++)
            {
                for (int i = 0; i <= cells; i++)
                {
                    float x = size * ((float)i / cells - 0.5f), y = size * ((float)j / cells - 0.5f);
                    v.Add(horizontal ? new Vector3(-x, 0f, -y) : new Vector3(x, y, 0f));
                    uv.Add(new Vector2((float)i / cells, (float)j / cells));
                }
            }
            for (int j = 0; j < cells; j++)
            {
                for (int i = 0; i < cells; i++)
                {
                    int a = j * (cells + 1) + i, b = a + cells + 1;
                    t.Add(a); t.Add(b); t.Add(a + 1);
                    t.Add(a + 1); t.Add(b); t.Add(b + 1);
                }
            }
        }
    }
}
