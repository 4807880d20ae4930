// Stand-in for UnityEngine.GUI (Unity engine, immediate-mode GUI): the draw calls OnGUI code makes. Headless nothing
// is drawn; colour and changed are held as the engine holds them.
namespace UnityEngine
{
    public class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static bool changed { get; set; }

        public static void Box(Rect position, string text)
        {
        }

        public static void Box(Rect position, string text, GUIStyle style)
        {
        }

        public static void Label(Rect position, string text)
        {
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
        }

        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
        {
        }
    }
}
