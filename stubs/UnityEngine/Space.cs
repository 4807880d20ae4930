// Stand-in for UnityEngine.Space (Unity engine core): world or self space for Transform moves.
namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }
}
