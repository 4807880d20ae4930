// Stand-in for the runtime-editor asset's settings (Battlehub.RTEditor): holds the user settings; headless, nothing renders them.
using UnityEngine;

namespace Battlehub.RTEditor
{
    public class SettingsComponent : ISettingsComponent
    {
        private readonly BuiltInWindowsSettings m_builtInWindowsSettings = new BuiltInWindowsSettings();
        public BuiltInWindowsSettings BuiltInWindowsSettings
        {
            get { return m_builtInWindowsSettings; }
        }

        public SystemOfMeasurement SystemOfMeasurement { get; set; }
        public float UIScale { get; set; } = 1.0f;
        public float ZoomSpeed { get; set; } = 5.0f;
        public float FreeMovementSmoothSpeed { get; set; } = 10.0f;
        public float FreeRotationSmoothSpeed { get; set; } = 10.0f;
        public Color LightColor { get; set; } = Color.white;
    }
}
