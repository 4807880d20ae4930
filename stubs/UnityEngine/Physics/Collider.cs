// Stand-in for UnityEngine.Collider (Unity engine): a shape on an object that physics queries answer from. No physics
// engine: each collider gives its world shape (an oriented box, a sphere or a mesh's triangles) and Physics tests it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        static readonly List<Collider> s_All = new List<Collider>();
        bool m_Enabled = true;

        public Collider()
        {
            s_All.Add(this);
        }

        // Every collider alive now.
        internal static List<Collider> All()
        {
            s_All.RemoveAll(c => c.m_Destroyed);
            return s_All;
        }

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool isTrigger { get; set; }

        // Taking part in queries: enabled and on an active object.
        internal bool IsLive { get { return !m_Destroyed && m_Enabled && gameObject != null && gameObject.activeInHierarchy; } }

        // The shape as a box in the object's own space (every collider has one: its own, or around it).
        internal virtual Bounds LocalBox { get { return new Bounds(); } }

        // The shape as a box in the world: center, three axes (unit) and half sizes along them.
        internal void WorldBox(out Vector3 center, out Vector3[] axes, out Vector3 half)
        {
            Matrix4x4 m = transform.localToWorldMatrix;
            Bounds b = LocalBox;
            center = m.MultiplyPoint3x4(b.center);
            axes = new Vector3[3];
            Vector3 e = b.extents;
            Vector3 cx = m.MultiplyVector(Vector3.right), cy = m.MultiplyVector(Vector3.up), cz = m.MultiplyVector(Vector3.forward);
            half = new Vector3(e.x * cx.magnitude, e.y * cy.magnitude, e.z * cz.magnitude);
            axes[0] = cx.sqrMagnitude > 0f ? cx.normalized : Vector3.right;
            axes[1] = cy.sqrMagnitude > 0f ? cy.normalized : Vector3.up;
            axes[2] = cz.sqrMagnitude > 0f ? cz.normalized : Vector3.forward;
        }

        public Bounds bounds
        {
            get
            {
                if (!IsLive) return new Bounds();
                return Renderer.TransformBounds(transform.localToWorldMatrix, LocalBox);
            }
        }

        // The nearest point of the shape to a world point (the point itself when inside).
        public virtual Vector3 ClosestPoint(Vector3 position)
        {
            Vector3 center, half;
            Vector3[] axes;
            WorldBox(out center, out axes, out half);
            return PhysicsShapes.ClosestPointOnBox(center, axes, half, position);
        }

        public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }

        // World-space ray test against the shape (the local box unless a shape overrides it).
        internal virtual bool RaycastShape(Ray ray, float maxDistance, out RaycastHit hit)
        {
            return PhysicsShapes.RaycastLocalBox(this, LocalBox, ray, maxDistance, out hit);
        }

        // Whether a world sphere touches the shape.
        internal virtual bool OverlapsSphere(Vector3 center, float radius)
        {
            Vector3 p = ClosestPoint(center);
            return (p - center).sqrMagnitude <= radius * radius;
        }

        // Whether a world box touches the shape.
        internal virtual bool OverlapsBox(Vector3 center, Vector3[] axes, Vector3 half)
        {
            Vector3 c2, h2;
            Vector3[] a2;
            WorldBox(out c2, out a2, out h2);
            return PhysicsShapes.BoxesOverlap(center, axes, half, c2, a2, h2);
        }
    }
}
