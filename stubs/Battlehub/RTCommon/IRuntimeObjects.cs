// Stand-in for Battlehub.RTCommon.IRuntimeObjects (runtime-editor asset): the editor's view of exposed scene objects.
namespace Battlehub.RTCommon
{
    public interface IRuntimeObjects
    {
    }
}
