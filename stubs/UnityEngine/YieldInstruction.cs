// Stand-in for UnityEngine.YieldInstruction (Unity engine core): base of what a coroutine can wait on.
namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}
