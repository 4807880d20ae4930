// Stand-in for Battlehub.RTHandles.IRuntimeHandlesComponent (runtime-editor asset): the handles' shared settings.
namespace Battlehub.RTHandles
{
    public interface IRuntimeHandlesComponent
    {
        RTHColors Colors { get; }
    }
}
