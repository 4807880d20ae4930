// Stand-in for UnityEngine.Caching (Unity engine): the downloaded-bundle cache, always empty headless.
namespace UnityEngine
{
    public sealed class Caching
    {
        public static bool ClearCache() { return true; }
    }
}
