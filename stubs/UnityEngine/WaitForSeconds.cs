// Stand-in for UnityEngine.WaitForSeconds (Unity engine core): a coroutine waits this much game (scaled) time.
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
}
