// Stand-in for Battlehub.RTEditor.InspectorSettings (runtime-editor asset): the inspector window's settings.
namespace Battlehub.RTEditor
{
    public class InspectorSettings
    {
        public bool ShowAddComponentButton = true;
    }
}
