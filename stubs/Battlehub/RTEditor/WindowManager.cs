// Stand-in for the runtime-editor asset's window manager (Battlehub.RTEditor): makes window objects by type name, lays them out in regions and tabs, and builds confirmation dialogs.
using System;
using System.Collections.Generic;
using System.Linq;
using Battlehub.RTCommon;
using Battlehub.RTHandles;
using Battlehub.UIControls.Dialogs;
using Battlehub.UIControls.DockPanels;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Battlehub.RTEditor
{
    public class WindowManager : IWindowManager
    {
        public event Action<IWindowManager> AfterLayout;
        public event Action<Transform> WindowCreated;
        internal event Action<Transform> WindowDestroyed;

        private readonly Transform m_root;
        private readonly List<KeyValuePair<string, Transform>> m_windows = new List<KeyValuePair<string, Transform>>();
        private Func<IWindowManager, LayoutInfo> m_defaultLayout;
        private GameObject m_dockPanel;

        public WindowManager(Transform root)
        {
            m_root = root;
        }

        // Any type name makes a window, named after the type in lower case; the window's content comes
        // with the scenes, so the start fills it when WindowCreated reports it. A scene window (the
        // simulator's layout names it SceneWindow) gets its camera, scene view and scene component.
        public Transform CreateWindow(string windowTypeName, out WindowDescriptor wd, out GameObject content, out bool isDialog)
        {
            isDialog = false;
            wd = new WindowDescriptor { Header = windowTypeName };

            content = new GameObject(windowTypeName.ToLower());
            content.transform.SetParent(m_root, false);

            RuntimeWindowType windowType;
            if (!Enum.TryParse(windowTypeName, true, out windowType))
            {
                windowType = RuntimeWindowType.Custom;
            }
            if (windowType == RuntimeWindowType.SceneWindow)
            {
                windowType = RuntimeWindowType.Scene;
            }
            RuntimeWindow window = content.AddComponent<RuntimeWindow>();
            window.WindowType = windowType;

            if (windowType == RuntimeWindowType.Scene)
            {
                GameObject cameraObject = new GameObject("SceneCamera");
                cameraObject.transform.SetParent(content.transform, false);
                window.Camera = cameraObject.AddComponent<Camera>();
                content.AddComponent<SceneView>();
                content.AddComponent<OutlineManager>();
                content.AddComponent<RuntimeSceneComponent>();
            }

            m_windows.Add(new KeyValuePair<string, Transform>(windowTypeName, content.transform));
            if (WindowCreated != null)
            {
                WindowCreated(content.transform);
            }
            return content.transform;
        }

        public LayoutInfo CreateLayoutInfo(Transform content, string header, Sprite icon, string tooltip = null)
        {
            return new LayoutInfo(content, header, icon) { Tooltip = tooltip };
        }

        public Transform GetWindow(string windowTypeName)
        {
            return GetWindows(windowTypeName).FirstOrDefault();
        }

        // The windows made under that type name, or of that window type.
        public Transform[] GetWindows(string windowTypeName)
        {
            return m_windows
                .Where(w => w.Value != null && (string.Equals(w.Key, windowTypeName, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(w.Value.GetComponent<RuntimeWindow>().WindowType.ToString(), windowTypeName, StringComparison.OrdinalIgnoreCase)))
                .Select(w => w.Value).ToArray();
        }

        public void OverrideDefaultLayout(Func<IWindowManager, LayoutInfo> buildLayoutCallback, string activateWindowOfType = null)
        {
            m_defaultLayout = buildLayoutCallback;
        }

        internal void SetDefaultLayout()
        {
            SetLayout(m_defaultLayout ?? DefaultLayout);
        }

        // The windows of the previous layout go at once, so only the new ones are found afterwards.
        public void SetLayout(Func<IWindowManager, LayoutInfo> buildLayoutCallback, string activateWindowOfType = null)
        {
            DestroyWindows();

            LayoutInfo layout = buildLayoutCallback(this);
            m_dockPanel = new GameObject("DockPanel");
            m_dockPanel.transform.SetParent(m_root, false);
            if (layout != null)
            {
                BuildRegion(layout, m_dockPanel.transform);
            }

            if (AfterLayout != null)
            {
                AfterLayout(this);
            }
        }

        internal void DestroyWindows()
        {
            List<KeyValuePair<string, Transform>> windows = m_windows.ToList();
            m_windows.Clear();
            foreach (KeyValuePair<string, Transform> window in windows)
            {
                if (window.Value == null)
                {
                    continue;
                }
                if (WindowDestroyed != null)
                {
                    WindowDestroyed(window.Value);
                }
                UnityEngine.Object.DestroyImmediate(window.Value.gameObject);
            }
            if (m_dockPanel != null)
            {
                UnityEngine.Object.DestroyImmediate(m_dockPanel);
                m_dockPanel = null;
            }
        }

        // The content is placed in the dialog and is its content container; its first text field
        // is the dialog's file name field.
        public Dialog Dialog(string header, Transform content, DialogAction<DialogCancelArgs> ok, DialogAction<DialogCancelArgs> cancel, string okText = "OK", string cancelText = "Cancel")
        {
            Dialog dialog = CreateDialog(header, ok, cancel, okText, cancelText);
            if (content != null)
            {
                content.SetParent(dialog.transform, false);
                dialog.ContentContainer = content;
                dialog.fileNameIF = content.GetComponentInChildren<TMP_InputField>(true);
            }
            return dialog;
        }

        public Dialog Confirmation(string header, string text, DialogAction<DialogCancelArgs> ok, DialogAction<DialogCancelArgs> cancel, string okText = "OK", string cancelText = "Cancel")
        {
            Dialog dialog = CreateDialog(header, ok, cancel, okText, cancelText);
            CreateText(dialog.transform, "Content", text);
            return dialog;
        }

        // A dialog object named after its header, with header text and OK/Cancel buttons a click presses.
        private static Dialog CreateDialog(string header, DialogAction<DialogCancelArgs> ok, DialogAction<DialogCancelArgs> cancel, string okText, string cancelText)
        {
            GameObject go = new GameObject("Dialog " + header);
            Dialog dialog = go.AddComponent<Dialog>();
            CreateText(go.transform, "Header", header);
            dialog.m_okButton = CreateButton(go.transform, "OkButton", okText);
            dialog.m_cancelButton = CreateButton(go.transform, "CancelButton", cancelText);
            dialog.Ok += ok;
            dialog.Cancel += cancel;
            return dialog;
        }

        private LayoutInfo DefaultLayout(IWindowManager wm)
        {
            WindowDescriptor wd;
            GameObject content;
            bool isDialog;
            CreateWindow(RuntimeWindowType.Scene.ToString(), out wd, out content, out isDialog);
            return CreateLayoutInfo(content.transform, wd.Header, wd.Icon);
        }

        private static void BuildRegion(LayoutInfo layout, Transform parent)
        {
            GameObject regionObject = new GameObject("Region");
            regionObject.transform.SetParent(parent, false);
            regionObject.AddComponent<Region>();

            if (layout.Content != null)
            {
                AddTab(layout, regionObject.transform);
            }
            if (layout.TabGroup != null)
            {
                foreach (LayoutInfo tab in layout.TabGroup)
                {
                    if (tab != null && tab.Content != null)
                    {
                        AddTab(tab, regionObject.transform);
                    }
                }
            }
            if (layout.Child0 != null)
            {
                BuildRegion(layout.Child0, regionObject.transform);
            }
            if (layout.Child1 != null)
            {
                BuildRegion(layout.Child1, regionObject.transform);
            }
        }

        private static void AddTab(LayoutInfo layout, Transform region)
        {
            GameObject tabObject = new GameObject("Tab");
            tabObject.transform.SetParent(region, false);
            Tab tab = tabObject.AddComponent<Tab>();
            tab.Content = layout.Content;
            tab.CanClose = layout.CanClose;
            layout.Content.SetParent(region, false);
        }

        private static TextMeshProUGUI CreateText(Transform parent, string name, string text)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent, false);
            TextMeshProUGUI label = go.AddComponent<TextMeshProUGUI>();
            label.text = text;
            return label;
        }

        private static Button CreateButton(Transform parent, string name, string text)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent, false);
            Button button = go.AddComponent<Button>();
            CreateText(go.transform, "Text", text);
            return button;
        }
    }
}
