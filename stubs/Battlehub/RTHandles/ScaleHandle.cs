// Stand-in for Battlehub.RTHandles.ScaleHandle (runtime-editor asset): the handle that scales the selected objects.
namespace Battlehub.RTHandles
{
    public class ScaleHandle : BaseHandle
    {
    }
}
