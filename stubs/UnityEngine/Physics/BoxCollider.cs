// Stand-in for UnityEngine.BoxCollider (Unity engine): a box given by center and size in the object's space.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override Bounds LocalBox { get { return new Bounds(center, size); } }
    }
}
