// Stand-in for UnityEngine.Networking.DownloadHandlerAssetBundle (Unity engine): bundles can't be read headless, so
// whatever arrives gives no bundle: GetContent logs the error and returns null, as the engine does for a bad bundle.
namespace UnityEngine.Networking
{
    public sealed class DownloadHandlerAssetBundle : DownloadHandler
    {
        public DownloadHandlerAssetBundle(string url, uint version, uint crc)
        {
        }

        internal override string ReceiveData(byte[] body, string contentType)
        {
            return "Failed to decompress data for the AssetBundle";
        }

        public static AssetBundle GetContent(UnityWebRequest www)
        {
            if (www != null) Debug.LogError(www.error ?? "The AssetBundle could not be loaded");
            return null;
        }
    }
}
