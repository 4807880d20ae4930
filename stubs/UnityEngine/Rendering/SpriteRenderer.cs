// Stand-in for UnityEngine.SpriteRenderer (Unity engine): a renderer of a sprite; the files only switch it on and off.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
    }
}
