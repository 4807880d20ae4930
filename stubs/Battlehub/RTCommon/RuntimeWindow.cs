// Stand-in for Battlehub.RTCommon.RuntimeWindow (runtime-editor asset): a window of the editor, with its own service container, the editor's appearance it colours its content with, and the life-cycle hooks subclasses override.
using Battlehub.RTEditor;
using UnityEngine;

namespace Battlehub.RTCommon
{
    public class RuntimeWindow : MonoBehaviour
    {
        private readonly IOCContainer m_container = new IOCContainer();
        public IOCContainer IOCContainer
        {
            get { return m_container; }
        }

        public IRTE Editor { get; private set; }

        [SerializeField]
        private RuntimeWindowType m_windowType = RuntimeWindowType.Scene;
        public RuntimeWindowType WindowType
        {
            get { return m_windowType; }
            set { m_windowType = value; }
        }

        [SerializeField]
        private Camera m_camera;
        public Camera Camera
        {
            get { return m_camera; }
            set { m_camera = value; }
        }

        public RTEAppearance m_RTEAppearance;

        private void Awake()
        {
            Editor = IOC.Resolve<IRTE>();
            m_RTEAppearance = FindObjectOfType<RTEAppearance>();
            AwakeOverride();
        }

        protected virtual void AwakeOverride()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }

        private void Update()
        {
            UpdateOverride();
        }

        protected virtual void UpdateOverride()
        {
        }

        private void OnDestroy()
        {
            OnDestroyOverride();
        }

        protected virtual void OnDestroyOverride()
        {
        }

        protected virtual void OnDeactivated()
        {
        }
    }
}
