using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The version of this build, and what the asset loader keeps for the running app: the asset
/// bundles loaded by URL and the images loaded by URL with the number of objects showing each.
/// </summary>
public static class AppVersions
{
    public static Dictionary<string, AssetBundle> mBundleCache = new Dictionary<string, AssetBundle>();
    public static Dictionary<string, Texture2D> mLoadedImages = new Dictionary<string, Texture2D>();
    public static Dictionary<string, int> mLoadedImageCount = new Dictionary<string, int>();

    /// <summary>
    /// The version of the running build, as the update check compares it with the server's.
    /// </summary>
    public static string GetActiveVersion()
    {
        return Application.version;
    }
}
