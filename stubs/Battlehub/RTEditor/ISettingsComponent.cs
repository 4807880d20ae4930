// Stand-in for Battlehub.RTEditor.ISettingsComponent (runtime-editor asset): the editor's user settings.
using UnityEngine;

namespace Battlehub.RTEditor
{
    public interface ISettingsComponent
    {
        BuiltInWindowsSettings BuiltInWindowsSettings { get; }
        SystemOfMeasurement SystemOfMeasurement { get; set; }
        float UIScale { get; set; }
        float ZoomSpeed { get; set; }
        float FreeMovementSmoothSpeed { get; set; }
        float FreeRotationSmoothSpeed { get; set; }
        Color LightColor { get; set; }
    }
}
