// Stand-in for UnityEngine.Profiling.Profiler (Unity engine core): the namespace a file imports; no member is called.
namespace UnityEngine.Profiling
{
    public static class Profiler
    {
    }
}
