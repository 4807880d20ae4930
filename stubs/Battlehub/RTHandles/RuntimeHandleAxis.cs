// Stand-in for Battlehub.RTHandles.RuntimeHandleAxis (runtime-editor asset): the handle axis being dragged.
namespace Battlehub.RTHandles
{
    public enum RuntimeHandleAxis
    {
        None,
        X,
        Y,
        Z
    }
}
