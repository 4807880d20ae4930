// Stand-in for UnityEngine.AsyncOperation (Unity engine core): an operation a coroutine can wait on; the host
// raises completed on its own thread once isDone turns true. Subclasses (web requests) override isDone and progress.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;
        internal float m_Progress;
        internal bool m_CompletedRaised;
        Action<AsyncOperation> m_Completed;

        public AsyncOperation()
        {
            EngineHost.TrackOperation(this);
        }

        public virtual bool isDone { get { return m_IsDone; } }
        public virtual float progress { get { return isDone ? 1f : m_Progress; } }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (m_CompletedRaised) value(this);
                else m_Completed += value;
            }
            remove { m_Completed -= value; }
        }

        internal void SetDone()
        {
            m_IsDone = true;
            m_Progress = 1f;
        }

        internal void RaiseCompleted()
        {
            if (m_CompletedRaised) return;
            m_CompletedRaised = true;
            Action<AsyncOperation> handlers = m_Completed;
            m_Completed = null;
            if (handlers != null)
            {
                try
                {
                    handlers(this);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
