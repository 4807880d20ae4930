// Stand-in for Battlehub.RTCommon.RTEComponent (runtime-editor asset): a script bound to the editor and to one of its windows.
using UnityEngine;

namespace Battlehub.RTCommon
{
    public class RTEComponent : MonoBehaviour
    {
        public IRTE Editor { get; private set; }

        [SerializeField]
        private RuntimeWindow m_window;
        // Unset, it is the window the object sits in, else the editor's scene window.
        public RuntimeWindow Window
        {
            get { return m_window; }
            set { m_window = value; }
        }

        protected virtual void Awake()
        {
            Editor = IOC.Resolve<IRTE>();
            if (m_window == null)
            {
                m_window = GetComponentInParent<RuntimeWindow>();
            }
            if (m_window == null && Editor != null)
            {
                m_window = Editor.GetWindow(RuntimeWindowType.Scene);
            }
        }

        protected virtual void Start()
        {
        }
    }
}
