// Stand-in for Battlehub.RTHandles.RectTool (runtime-editor asset): the handle that resizes the selected objects as a rectangle.
namespace Battlehub.RTHandles
{
    public class RectTool : BaseHandle
    {
    }
}
