// Stand-in for Battlehub.RTEditor.BuiltInWindowsSettings (runtime-editor asset): the settings of the editor's own windows.
namespace Battlehub.RTEditor
{
    public class BuiltInWindowsSettings
    {
        public InspectorSettings Inspector = new InspectorSettings();
    }
}
