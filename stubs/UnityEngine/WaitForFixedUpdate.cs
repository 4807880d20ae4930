// Stand-in for UnityEngine.WaitForFixedUpdate (Unity engine core): a coroutine resumes after the next FixedUpdate.
namespace UnityEngine
{
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }
}
