// Stand-in for Battlehub.RTHandles.PositionHandle (runtime-editor asset): the handle that moves the selected objects.
namespace Battlehub.RTHandles
{
    public class PositionHandle : BaseHandle
    {
    }
}
