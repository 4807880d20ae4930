// Stand-in for UnityEngine.RaycastHit (Unity engine): what a physics query hit, where, and how far along.
namespace UnityEngine
{
    public struct RaycastHit
    {
        Collider m_Collider;

        internal RaycastHit(Collider collider, Vector3 point, Vector3 normal, float distance)
        {
            m_Collider = collider;
            this.point = point;
            this.normal = normal;
            this.distance = distance;
        }

        public Collider collider { get { return m_Collider; } }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
    }
}
