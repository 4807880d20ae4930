// Stand-in for UnityEngine.FilterMode (Unity engine): texture sampling filter.
namespace UnityEngine
{
    public enum FilterMode
    {
        Bilinear = 1,
        Trilinear = 2
    }
}
