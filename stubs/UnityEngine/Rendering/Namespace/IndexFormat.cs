// Stand-in for UnityEngine.Rendering.IndexFormat (Unity engine): 16- or 32-bit mesh indices.
namespace UnityEngine.Rendering
{
    public enum IndexFormat
    {
        UInt16 = 0,
        UInt32 = 1
    }
}
