// Stand-in for Battlehub.RTCommon.IRTEGraphicsLayer (runtime-editor asset): a window's own gizmo camera, when it has one.
namespace Battlehub.RTCommon
{
    public interface IRTEGraphicsLayer
    {
        IRTECamera Camera { get; }
    }
}
