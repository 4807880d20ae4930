// Stand-in for UnityEngine.RenderSettings (Unity engine): scene lighting settings (held only).
using UnityEngine.Rendering;

namespace UnityEngine
{
    public sealed class RenderSettings : Object
    {
        RenderSettings()
        {
        }

        public static AmbientMode ambientMode { get; set; } = AmbientMode.Skybox;
    }
}
