// Stand-in for Battlehub.RTCommon.RuntimeTools (runtime-editor asset): the current transform tool, pivot mode and the handle being dragged, with change events.
using System;

namespace Battlehub.RTCommon
{
    public class RuntimeTools
    {
        public event Action<RuntimeTool, object> ToolChanging;
        public event Action ToolChanged;

        private RuntimeTool m_current = RuntimeTool.None;
        public RuntimeTool Current
        {
            get { return m_current; }
            set
            {
                if (m_current == value)
                {
                    return;
                }
                if (ToolChanging != null)
                {
                    ToolChanging(value, null);
                }
                m_current = value;
                if (ToolChanged != null)
                {
                    ToolChanged();
                }
            }
        }

        public RuntimePivotRotation PivotRotation { get; set; }

        // The handle being dragged, null between drags.
        public UnityEngine.Object ActiveTool { get; set; }
    }
}
