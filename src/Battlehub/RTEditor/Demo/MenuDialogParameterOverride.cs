/*
 * Hooks the runtime editor's window manager so that docked windows get tab settings as they
 * appear. Once the editor exists, it resolves IWindowManager and subscribes to AfterLayout and
 * WindowCreated, and both routes end in SetupScene, which matches windows by their lower-cased
 * name. A Properties window's tab is made unclosable and lockable from its menu. The tab of the
 * window type chosen in myWindow is handed to a MenuDialogBase on this same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Battlehub.RTCommon;
using Battlehub.UIControls.DockPanels;
using RuntimeWindowType = Battlehub.RTCommon.RuntimeWindowType;

namespace Battlehub.RTEditor.Demo
{
    public class MenuDialogParameterOverride : EditorExtension
    {
        /// <summary>
        /// Set only in OnEditorExist; the null checks in both teardown methods cover the case where
        /// the editor never existed.
        /// </summary>
        private IWindowManager m_wm;
        public RuntimeWindowType myWindow;
        protected override void OnEditorExist()
        {
            m_wm = IOC.Resolve<IWindowManager>();
            m_wm.AfterLayout += OnAfterLayout;
            m_wm.WindowCreated += OnWindowCreated;
        }

        protected override void OnEditorClosed()
        {
            base.OnEditorClosed();
            if (m_wm != null)
            {
                m_wm.AfterLayout -= OnAfterLayout;
                m_wm.WindowCreated -= OnWindowCreated;
            }
        }

        /// <summary>
        /// Unsubscribes again even if OnEditorClosed already did; removing a handler that is no
        /// longer attached is a no-op for C# events.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (m_wm != null)
            {
                m_wm.AfterLayout -= OnAfterLayout;
                m_wm.WindowCreated -= OnWindowCreated;
            }
        }

        private void OnWindowCreated(Transform window)
        {
            SetupScene(window);
        }

        private void OnAfterLayout(IWindowManager wm)
        {
            // Windows are looked up by the enum name as written, while SetupScene compares the
            // lower-cased enum name against window.name.
            Transform[] windows = wm.GetWindows(myWindow.ToString());
            for (int i = 0; i < windows.Length; ++i)
            {
                SetupScene(windows[i]);
            }
        }

        private void SetupScene(Transform w)
        {
            RuntimeWindow window = w.GetComponent<RuntimeWindow>();

            if (window == null)
            {
                return;
            }

            Battlehub.UIControls.DockPanels.Tab projectsPanel = Region.FindTab(window.transform);
            if (projectsPanel != null)
            {
                if (window.name == RuntimeWindowType.Properties.ToString().ToLower())
                {
                    projectsPanel.CanClose = false;
                    projectsPanel.CanMenuLock = true;
                }
            }

            // When myWindow is Properties, both this branch and the one above act on the same tab.
            if (projectsPanel != null &&
                window.name == myWindow.ToString().ToLower())
            {
                MenuDialogBase menu = gameObject.GetComponent<MenuDialogBase>();
                if (menu != null)
                {
                    menu.myTab = projectsPanel;
                }
            }
        }
    }
}
