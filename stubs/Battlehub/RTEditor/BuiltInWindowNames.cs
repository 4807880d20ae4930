// Stand-in for Battlehub.RTEditor.BuiltInWindowNames (runtime-editor asset): the type names of the editor's own windows.
namespace Battlehub.RTEditor
{
    public static class BuiltInWindowNames
    {
        public const string Scene = "Scene";
    }
}
