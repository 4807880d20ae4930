// Stand-in for Battlehub.RTCommon.RuntimeWindowType (runtime-editor asset): the window kinds, with the program's own custom kinds.
namespace Battlehub.RTCommon
{
    public enum RuntimeWindowType
    {
        None,
        Scene,
        Inspector,
        Library,
        Properties,
        ConsoleWindow,
        SceneWindow,
        RiggingBlockDesigner,
        Welcome,
        Showcase,
        Explore,
        Custom
    }
}
