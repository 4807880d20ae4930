// Stand-in for UnityEngine.Assertions.Assert (Unity engine core): the namespace a file imports; no member is called.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
