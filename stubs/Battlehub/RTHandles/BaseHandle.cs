// Stand-in for Battlehub.RTHandles.BaseHandle (runtime-editor asset): a transform handle on the selected objects, with its drag events; headless no pointer drags it.
using Battlehub.RTCommon;
using UnityEngine;

namespace Battlehub.RTHandles
{
    public class BaseHandle : RTEComponent
    {
        public readonly BaseHandleUnityEvent BeforeDrag = new BaseHandleUnityEvent();
        public readonly BaseHandleUnityEvent Drag = new BaseHandleUnityEvent();
        public readonly BaseHandleUnityEvent Drop = new BaseHandleUnityEvent();

        public RuntimeHandleAxis SelectedAxis { get; set; }

        private Transform[] m_targets = new Transform[0];
        public Transform[] Targets
        {
            get { return m_targets; }
            set { m_targets = value ?? new Transform[0]; }
        }

        // The first target; the handle sits on it.
        public Transform Target
        {
            get { return m_targets.Length > 0 ? m_targets[0] : null; }
        }

        public Vector3 Position
        {
            get { return Target != null ? Target.position : transform.position; }
        }
    }
}
