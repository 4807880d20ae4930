// Stand-in for UnityEngine.QualitySettings (Unity engine): rendering quality settings (held only).
namespace UnityEngine
{
    public sealed class QualitySettings : Object
    {
        QualitySettings()
        {
        }

        public static int antiAliasing { get; set; }
    }
}
