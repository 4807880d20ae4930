// Stand-in for Battlehub.RTEditor.RuntimeWindowExtension (runtime-editor asset): extends every window of one type as it is created, and cleans up as it goes.
using System;
using System.Collections.Generic;
using Battlehub.RTCommon;
using UnityEngine;

namespace Battlehub.RTEditor
{
    public abstract class RuntimeWindowExtension : MonoBehaviour
    {
        public abstract string WindowTypeName { get; }

        private WindowManager m_windowManager;
        private readonly List<RuntimeWindow> m_extended = new List<RuntimeWindow>();

        private void Start()
        {
            m_windowManager = IOC.Resolve<IWindowManager>() as WindowManager;
            if (m_windowManager == null)
            {
                return;
            }
            m_windowManager.WindowCreated += OnWindowCreated;
            m_windowManager.WindowDestroyed += OnWindowDestroyed;
            foreach (Transform window in m_windowManager.GetWindows(WindowTypeName))
            {
                OnWindowCreated(window);
            }
        }

        private void OnDestroy()
        {
            if (m_windowManager != null)
            {
                m_windowManager.WindowCreated -= OnWindowCreated;
                m_windowManager.WindowDestroyed -= OnWindowDestroyed;
            }
            foreach (RuntimeWindow window in m_extended.ToArray())
            {
                if (window != null)
                {
                    OnWindowDestroyed(window.transform);
                }
            }
        }

        private void OnWindowCreated(Transform windowTransform)
        {
            RuntimeWindow window = windowTransform.GetComponent<RuntimeWindow>();
            if (window != null && !m_extended.Contains(window) && Array.IndexOf(m_windowManager.GetWindows(WindowTypeName), windowTransform) >= 0)
            {
                m_extended.Add(window);
                Extend(window);
            }
        }

        private void OnWindowDestroyed(Transform windowTransform)
        {
            RuntimeWindow window = windowTransform.GetComponent<RuntimeWindow>();
            if (window != null && m_extended.Remove(window))
            {
                Cleanup(window);
            }
        }

        protected abstract void Extend(RuntimeWindow window);

        protected virtual void Cleanup(RuntimeWindow window)
        {
        }
    }
}
