// Stand-in for UnityEngine.MeshCollider (Unity engine): a mesh's shape (by default its object's mesh filter's mesh). Rays hit its triangles; overlaps use its box.
namespace UnityEngine
{
    public class MeshCollider : Collider
    {
        // As in the engine, a mesh collider added beside a mesh filter takes the filter's mesh.
        Mesh m_Mesh;
        public Mesh sharedMesh
        {
            get
            {
                if (m_Mesh == null && gameObject != null)
                {
                    MeshFilter filter = gameObject.GetComponent<MeshFilter>();
                    if (filter != null) m_Mesh = filter.sharedMesh;
                }
                return m_Mesh;
            }
            set { m_Mesh = value; }
        }
        public bool convex { get; set; }

        internal override Bounds LocalBox { get { return sharedMesh != null ? sharedMesh.bounds : new Bounds(); } }

        internal override bool RaycastShape(Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            if (sharedMesh == null) return false;
            if (convex) return base.RaycastShape(ray, maxDistance, out hit);
            Matrix4x4 toWorld = transform.localToWorldMatrix;
            Vector3 dir = ray.direction.normalized;
            Vector3[] v = sharedMesh.VerticesNoCopy;
            int[] tris = sharedMesh.triangles;
            float best = float.PositiveInfinity;
            Vector3 bestNormal = Vector3.zero;
            int bestTriangle = -1;
            for (int i = 0; i + 2 < tris.Length; i += 3)
            {
                Vector3 a = toWorld.MultiplyPoint3x4(v[tris[i]]);
                Vector3 b = toWorld.MultiplyPoint3x4(v[tris[i + 1]]);
                Vector3 c = toWorld.MultiplyPoint3x4(v[tris[i + 2]]);
                float t = PhysicsShapes.RayTriangle(ray.origin, dir, a, b, c);
                if (t >= 0f && t < best && t <= maxDistance)
                {
                    best = t;
                    bestNormal = Vector3.Cross(b - a, c - a).normalized;
                    bestTriangle = i / 3;
                }
            }
            if (bestTriangle < 0) return false;
            // Both faces are hit here and the normal is turned toward the ray, unlike Unity, which
            // by default skips back faces.
            if (Vector3.Dot(bestNormal, dir) > 0f) bestNormal = -bestNormal;
            hit = new RaycastHit(this, ray.origin + dir * best, bestNormal, best);
            return true;
        }
    }
}
