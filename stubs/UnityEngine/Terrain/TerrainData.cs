// Stand-in for UnityEngine.TerrainData (Unity engine): a terrain's size. No heightmap is held: the
// terrain is flat, so bounds spans size.x by size.z at height 0.
namespace UnityEngine
{
    public class TerrainData : Object
    {
        public Vector3 size { get; set; } = new Vector3(1000f, 600f, 1000f);

        public Bounds bounds
        {
            get
            {
                Vector3 extent = new Vector3(size.x, 0f, size.z);
                return new Bounds(extent * 0.5f, extent);
            }
        }
    }
}
