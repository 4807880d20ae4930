// Stand-in for UnityEngine.Windows.Crypto (Unity engine core): the namespace a file imports; no member is called.
namespace UnityEngine.Windows
{
    public static class Crypto
    {
    }
}
