// Stand-in for UnityEngine.TextureFormat (Unity engine): the pixel layouts the program creates textures with.
namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
        DXT1 = 10
    }
}
