// Stand-in for UnityEngine.Renderer (Unity engine): materials (material/materials hand out this renderer's own
// copies, as the engine does), world bounds from the drawn geometry and the transform, sorting values. Draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];
        readonly HashSet<Material> m_Instances = new HashSet<Material>();
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public int sortingOrder { get; set; }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials.Length == 0) m_Materials = new Material[1];
                m_Materials[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        Material OwnInstance(int index)
        {
            Material m = m_Materials[index];
            if (m == null || m_Instances.Contains(m)) return m;
            Material copy = new Material(m);
            copy.name = m.name + " (Instance)";
            m_Materials[index] = copy;
            m_Instances.Add(copy);
            return copy;
        }

        public Material material
        {
            get { return m_Materials.Length > 0 ? OwnInstance(0) : null; }
            set
            {
                sharedMaterial = value;
                if (value != null) m_Instances.Add(value);
            }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_Materials.Length; i++) OwnInstance(i);
                return (Material[])m_Materials.Clone();
            }
            set
            {
                sharedMaterials = value;
                foreach (Material m in m_Materials) if (m != null) m_Instances.Add(m);
            }
        }

        // Geometry in the object's own space; renderers with geometry override it.
        internal virtual bool TryGetLocalBounds(out Bounds local)
        {
            local = new Bounds();
            return false;
        }

        // World bounds of the geometry when it is given in world space (a line renderer's world points).
        internal virtual bool TryGetWorldBounds(out Bounds world)
        {
            world = new Bounds();
            return false;
        }

        public Bounds bounds
        {
            get
            {
                Bounds b;
                if (TryGetWorldBounds(out b)) return b;
                if (!TryGetLocalBounds(out b)) return new Bounds(transform.position, Vector3.zero);
                return TransformBounds(transform.localToWorldMatrix, b);
            }
        }

        // The axis-aligned box around a local box moved by a matrix.
        internal static Bounds TransformBounds(Matrix4x4 m, Bounds local)
        {
            Vector3 center = m.MultiplyPoint3x4(local.center);
            Vector3 e = local.extents;
            Vector3 ax = m.MultiplyVector(new Vector3(e.x, 0f, 0f));
            Vector3 ay = m.MultiplyVector(new Vector3(0f, e.y, 0f));
            Vector3 az = m.MultiplyVector(new Vector3(0f, 0f, e.z));
            Vector3 ext = new Vector3(
                Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
                Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y),
                Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
            return new Bounds(center, ext * 2f);
        }
    }
}
