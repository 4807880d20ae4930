// Stand-in for UnityEngine.GUIStyleState (Unity engine, immediate-mode GUI): background and text colour of a style.
namespace UnityEngine
{
    public sealed class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; } = Color.black;
    }
}
