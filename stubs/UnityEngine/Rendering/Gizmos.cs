// Stand-in for UnityEngine.Gizmos (Unity engine): editor debug drawing; the headless host draws nothing.
namespace UnityEngine
{
    public class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawRay(Vector3 from, Vector3 direction)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }
}
