// Stand-in for UnityEngine.AssetBundle (Unity engine): bundles of built assets can't be had or read headless, so every
// load fails as the engine fails on a missing or unreadable bundle: the bundle is null and an error is logged.
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        AssetBundle()
        {
        }

        public Object mainAsset { get { return null; } }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            if (!File.Exists(path)) Debug.LogError("Unable to open archive file: " + path);
            else Debug.LogError("Failed to read data for the AssetBundle '" + Path.GetFileName(path) + "'.");
            return new AssetBundleCreateRequest();
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
        }

        public static void UnloadAllAssetBundles(bool unloadAllObjects)
        {
        }
    }
}
