// Stand-in for UnityEngine.iOS.Device (Unity engine core): the namespace a file imports; no member is called.
namespace UnityEngine.iOS
{
    public static class Device
    {
    }
}
