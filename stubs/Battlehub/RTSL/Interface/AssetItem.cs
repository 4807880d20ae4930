// Stand-in for Battlehub.RTSL.Interface.AssetItem (runtime-editor asset's save/load): an asset of a runtime project.
namespace Battlehub.RTSL.Interface
{
    public class AssetItem
    {
    }
}
