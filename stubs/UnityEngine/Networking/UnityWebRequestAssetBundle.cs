// Stand-in for UnityEngine.Networking.UnityWebRequestAssetBundle (Unity engine): a GET whose body would be a bundle;
// the request is made for real, the bundle never comes (see DownloadHandlerAssetBundle).
using System;

namespace UnityEngine.Networking
{
    public static class UnityWebRequestAssetBundle
    {
        public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc)
        {
            return new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerAssetBundle(uri, version, crc), null);
        }

        public static UnityWebRequest GetAssetBundle(Uri uri, uint version, uint crc)
        {
            return GetAssetBundle(uri.AbsoluteUri, version, crc);
        }
    }
}
