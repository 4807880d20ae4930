// Stand-in for Battlehub.RTEditor.RuntimeEditor (runtime-editor asset): the editor object; it registers the editor's services in IOC on Awake and lays out its windows when it opens on Start.
using System;
using System.Linq;
using Battlehub.RTCommon;
using Battlehub.RTHandles;
using UnityEngine;

namespace Battlehub.RTEditor
{
    public class RuntimeEditor : MonoBehaviour, IRuntimeEditor
    {
        internal static event Action<RuntimeEditor> Created;
        internal event Action Closed;

        private readonly RuntimeSelection m_selection = new RuntimeSelection();
        private readonly RuntimeUndo m_undo = new RuntimeUndo();
        private readonly RuntimeTools m_tools = new RuntimeTools();
        private readonly RuntimeObjects m_object = new RuntimeObjects();
        private readonly RuntimeInput m_input = new RuntimeInput();
        private readonly DragDrop m_dragDrop = new DragDrop();
        private readonly Localization m_localization = new Localization();
        private readonly SettingsComponent m_settings = new SettingsComponent();
        private readonly RuntimeHandlesComponent m_handles = new RuntimeHandlesComponent();
        private readonly EditorsMap m_editorsMap = new EditorsMap();
        private WindowManager m_windowManager;

        public IRuntimeSelection Selection { get { return m_selection; } }
        public IRuntimeUndo Undo { get { return m_undo; } }
        public RuntimeTools Tools { get { return m_tools; } }
        public IRuntimeObjects Object { get { return m_object; } }
        public IInput Input { get { return m_input; } }
        public IDragDrop DragDrop { get { return m_dragDrop; } }

        // Set by every closed undo record; the program clears it after saving.
        public bool IsDirty
        {
            get { return m_undo.HasChanges; }
            set { m_undo.HasChanges = value; }
        }

        private bool m_isOpened;
        public bool IsOpened
        {
            get { return m_isOpened; }
            set
            {
                if (m_isOpened == value)
                {
                    return;
                }
                m_isOpened = value;
                if (m_isOpened)
                {
                    m_windowManager.SetDefaultLayout();
                }
                else
                {
                    m_windowManager.DestroyWindows();
                    if (Closed != null)
                    {
                        Closed();
                    }
                }
            }
        }

        private void Awake()
        {
            m_windowManager = new WindowManager(transform);
            if (GetComponent<RTEAppearance>() == null)
            {
                gameObject.AddComponent<RTEAppearance>();
            }
            IOC.Register<IRTE>(this);
            IOC.Register<IRuntimeEditor>(this);
            IOC.Register<IRuntimeUndo>(m_undo);
            IOC.Register<IWindowManager>(m_windowManager);
            IOC.Register<ILocalization>(m_localization);
            IOC.Register<ISettingsComponent>(m_settings);
            IOC.Register<IRuntimeHandlesComponent>(m_handles);
            IOC.Register<IEditorsMap>(m_editorsMap);
            if (Created != null)
            {
                Created(this);
            }
        }

        private void Start()
        {
            IsOpened = true;
        }

        private void OnDestroy()
        {
            if (m_isOpened)
            {
                m_isOpened = false;
                if (Closed != null)
                {
                    Closed();
                }
            }
            IOC.Unregister<IRTE>(this);
            IOC.Unregister<IRuntimeEditor>(this);
            IOC.Unregister<IRuntimeUndo>(m_undo);
            IOC.Unregister<IWindowManager>(m_windowManager);
            IOC.Unregister<ILocalization>(m_localization);
            IOC.Unregister<ISettingsComponent>(m_settings);
            IOC.Unregister<IRuntimeHandlesComponent>(m_handles);
            IOC.Unregister<IEditorsMap>(m_editorsMap);
        }

        public RuntimeWindow GetWindow(RuntimeWindowType windowType)
        {
            return FindObjectsOfType<RuntimeWindow>().FirstOrDefault(w => w.WindowType == windowType);
        }

        // Assets are saved to a runtime project, which the program does not set up; nothing is saved.
        public void SaveAssets(UnityEngine.Object[] assets, Action<bool> callback)
        {
            if (callback != null)
            {
                callback(false);
            }
        }
    }
}
