// Stand-in for UnityEngine.ContactPoint (Unity engine): one contact of a collision.
namespace UnityEngine
{
    public struct ContactPoint
    {
        internal ContactPoint(Vector3 point)
        {
            this.point = point;
        }

        public Vector3 point { get; }
    }
}
