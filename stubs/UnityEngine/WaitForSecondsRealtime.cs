// Stand-in for UnityEngine.WaitForSecondsRealtime (Unity engine core): waits unscaled time (the host's frame clock).
namespace UnityEngine
{
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float m_WaitUntil = -1f;

        public WaitForSecondsRealtime(float time) { waitTime = time; }

        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get
            {
                if (m_WaitUntil < 0f) m_WaitUntil = Time.realtimeSinceStartup + waitTime;
                bool wait = Time.realtimeSinceStartup < m_WaitUntil;
                if (!wait) Reset();
                return wait;
            }
        }

        public override void Reset() { m_WaitUntil = -1f; }
    }
}
