// Stand-in for UnityEngine.Terrain (Unity engine): a terrain component and its data (nothing is drawn).
namespace UnityEngine
{
    public class Terrain : Behaviour
    {
        public TerrainData terrainData { get; set; }
    }
}
