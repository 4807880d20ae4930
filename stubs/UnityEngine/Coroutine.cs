// Stand-in for UnityEngine.Coroutine (Unity engine core): a running coroutine; the engine host steps it each frame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Root;
        internal string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Waiting;
        internal float m_ResumeAt;
        internal int m_YieldFrame;
        internal bool m_Done;

        internal Coroutine()
        {
        }
    }
}
