// Stand-in for UnityEngine.Rendering.AmbientMode (Unity engine): the scene's ambient light source.
namespace UnityEngine.Rendering
{
    public enum AmbientMode
    {
        Skybox = 0,
        Trilight = 1
    }
}
