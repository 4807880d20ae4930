// Stand-in for UnityEngine.AssetBundleCreateRequest (Unity engine): a bundle load; done at once, with no bundle.
namespace UnityEngine
{
    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundleCreateRequest()
        {
            SetDone();
        }

        public AssetBundle assetBundle { get { return null; } }
    }
}
