// Stand-in for Battlehub.RTCommon.RuntimeTool (runtime-editor asset): the transform tool in use.
namespace Battlehub.RTCommon
{
    public enum RuntimeTool
    {
        None,
        Move,
        Rotate,
        Scale
    }
}
