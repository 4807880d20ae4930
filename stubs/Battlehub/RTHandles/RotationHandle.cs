// Stand-in for Battlehub.RTHandles.RotationHandle (runtime-editor asset): the handle that rotates the selected objects.
namespace Battlehub.RTHandles
{
    public class RotationHandle : BaseHandle
    {
    }
}
