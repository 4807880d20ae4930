// Stand-in for Battlehub.RTHandles.RuntimeSelectionComponent (runtime-editor asset): puts the window's handles on the selected editable objects and reports handle drags of the selection.
using System;
using System.Linq;
using Battlehub.RTCommon;
using UnityEngine;

namespace Battlehub.RTHandles
{
    public class RuntimeSelectionComponent : RTEComponent, IRuntimeSelectionComponent
    {
        public static event Action<GameObject[]> selectionBeforeDrag;
        public static event Action<GameObject[]> selectionOnDrop;

        public bool CanSelect { get; set; } = true;

        public PositionHandle PositionHandle { get; private set; }
        public RotationHandle RotationHandle { get; private set; }
        public ScaleHandle ScaleHandle { get; private set; }
        public RectTool RectTool { get; private set; }

        protected override void Awake()
        {
            if (Window == null)
            {
                Window = GetComponentInParent<RuntimeWindow>();
            }
            base.Awake();

            PositionHandle = CreateHandle<PositionHandle>("PositionHandle");
            RotationHandle = CreateHandle<RotationHandle>("RotationHandle");
            ScaleHandle = CreateHandle<ScaleHandle>("ScaleHandle");
            RectTool = CreateHandle<RectTool>("RectTool");

            if (Window != null)
            {
                Window.IOCContainer.Register<IRuntimeSelectionComponent>(this);
            }
            if (Editor != null)
            {
                Editor.Selection.SelectionChanged += OnSelectionChanged;
            }
            SetTargets();
        }

        protected virtual void OnDestroy()
        {
            if (Editor != null)
            {
                Editor.Selection.SelectionChanged -= OnSelectionChanged;
            }
            if (Window != null)
            {
                Window.IOCContainer.Unregister<IRuntimeSelectionComponent>(this);
            }
        }

        private T CreateHandle<T>(string name) where T : BaseHandle
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(transform, false);
            T handle = go.AddComponent<T>();
            handle.Window = Window;
            handle.BeforeDrag.AddListener(OnBeforeDrag);
            handle.Drop.AddListener(OnDrop);
            return handle;
        }

        private void OnSelectionChanged(UnityEngine.Object[] unselectedObjects)
        {
            SetTargets();
        }

        // The handles act on the selected objects the editor may transform.
        private void SetTargets()
        {
            GameObject[] selected = Editor != null ? Editor.Selection.gameObjects : null;
            Transform[] targets = selected == null ? new Transform[0] : selected
                .Where(go => go != null)
                .Where(go => { ExposeToEditor exposed = go.GetComponent<ExposeToEditor>(); return exposed != null && exposed.CanTransform; })
                .Select(go => go.transform)
                .ToArray();
            PositionHandle.Targets = targets;
            RotationHandle.Targets = targets;
            ScaleHandle.Targets = targets;
            RectTool.Targets = targets;
        }

        private void OnBeforeDrag(BaseHandle handle)
        {
            if (Editor != null)
            {
                Editor.Tools.ActiveTool = handle;
            }
            if (selectionBeforeDrag != null)
            {
                selectionBeforeDrag(handle.Targets.Select(t => t.gameObject).ToArray());
            }
        }

        private void OnDrop(BaseHandle handle)
        {
            if (Editor != null)
            {
                Editor.Tools.ActiveTool = null;
            }
            if (selectionOnDrop != null)
            {
                selectionOnDrop(handle.Targets.Select(t => t.gameObject).ToArray());
            }
        }
    }
}
