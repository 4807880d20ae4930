// Stand-in for Battlehub.RTSL.Interface.IProject (runtime-editor asset's save/load): a runtime project; the program sets none up, so it resolves to null.
namespace Battlehub.RTSL.Interface
{
    public interface IProject
    {
        AssetItem ToAssetItem(UnityEngine.Object obj);
    }
}
