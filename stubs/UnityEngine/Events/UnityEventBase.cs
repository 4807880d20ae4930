// Stand-in for UnityEngine.Events.UnityEventBase (Unity engine core): the listener list of an event. Listeners added
// by code are not copied by Instantiate; no persistent (inspector-set) listeners exist headless.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized]
        readonly List<Delegate> m_Listeners = new List<Delegate>();

        protected void AddDelegate(Delegate call)
        {
            if (call != null) m_Listeners.Add(call);
        }

        protected void RemoveDelegate(Delegate call)
        {
            int i = m_Listeners.LastIndexOf(call);
            if (i >= 0) m_Listeners.RemoveAt(i);
        }

        protected Delegate[] Listeners() { return m_Listeners.ToArray(); }

        public void RemoveAllListeners() { m_Listeners.Clear(); }

        public int GetPersistentEventCount() { return 0; }
        public string GetPersistentMethodName(int index) { return ""; }
        public Object GetPersistentTarget(int index) { return null; }

        public void SetPersistentListenerState(int index, UnityEventCallState state)
        {
        }
    }
}
