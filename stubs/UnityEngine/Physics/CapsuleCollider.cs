// Stand-in for UnityEngine.CapsuleCollider (Unity engine): a capsule along one local axis; queries use the box around it.
namespace UnityEngine
{
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;

        // 0 = x, 1 = y, 2 = z.
        public int direction { get; set; } = 1;

        internal override Bounds LocalBox
        {
            get
            {
                float d = radius * 2f;
                Vector3 size = new Vector3(d, d, d);
                size[direction] = Mathf.Max(height, d);
                return new Bounds(center, size);
            }
        }
    }
}
