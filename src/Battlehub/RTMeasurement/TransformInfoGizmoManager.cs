/*
 * Shows measurement overlays in each scene window while a transform handle is dragged: a distance
 * readout for Move, an angle readout for Rotate and a dimensions readout for Scale. Extend
 * registers a window and wires its handles' drag events to this manager, and Cleanup undoes that.
 * Every selection or tool change destroys and rebuilds each window's gizmo, so a window holds at
 * most one gizmo, the one for the current tool. Gizmos start inactive, are shown on BeforeDrag,
 * fed handle values on Drag and hidden on Drop.
 */
using System.Collections.Generic;
using System.Linq;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.RTHandles;
using TMPro;
using UnityEngine;

namespace Battlehub.RTMeasurement
{
    public class TransformInfoGizmoManager : RuntimeWindowExtension
    {
        /// <summary>
        /// Handed unchanged to every gizmo, which instantiates it for its text label.
        /// </summary>
        [SerializeField]
        private TextMeshPro m_textPrefab = null;

        /// <summary>
        /// Cleanup needs the resolved scene component to unhook the same handles Extend hooked, and
        /// the rebuild handlers iterate these values to reach every window.
        /// </summary>
        private Dictionary<RuntimeWindow, IRuntimeSceneComponent> m_windowToSceneComponent = new Dictionary<RuntimeWindow, IRuntimeSceneComponent>();
        /// <summary>
        /// TryCreateGizmos adds to at most one of these three maps per scene component. The handle
        /// callbacks iterate all values, so a drag in one window also drives the matching gizmos of
        /// every other registered window.
        /// </summary>
        private Dictionary<IRuntimeSceneComponent, TranslationInfoGizmo> m_translationGizmos = new Dictionary<IRuntimeSceneComponent, TranslationInfoGizmo>();
        private Dictionary<IRuntimeSceneComponent, RotationInfoGizmo> m_rotationGizmos = new Dictionary<IRuntimeSceneComponent, RotationInfoGizmo>();
        private Dictionary<IRuntimeSceneComponent, DimensionsInfoGizmo> m_dimensionGizmos = new Dictionary<IRuntimeSceneComponent, DimensionsInfoGizmo>();
        /// <summary>
        /// Shared by all windows and cleared only after the last window is cleaned up.
        /// </summary>
        private IRTE m_editor;

        public override string WindowTypeName
        {
            get { return BuiltInWindowNames.Scene; }
        }

        protected override void Extend(RuntimeWindow window)
        {
            m_editor = window.Editor;

            m_editor.Selection.SelectionChanged += OnSelectionChanged;
            m_editor.Tools.ToolChanged += OnToolChanged;

            IRuntimeSceneComponent sceneComponent = window.IOCContainer.Resolve<IRuntimeSceneComponent>();
            // Dictionary.Add throws for a window that is already registered, so Extend must not
            // run twice for one window without a Cleanup in between.
            m_windowToSceneComponent.Add(window, sceneComponent);

            // Each handle is optional. A missing one gets no listeners, and Cleanup skips it the
            // same way.
            if (sceneComponent.PositionHandle != null)
            {
                sceneComponent.PositionHandle.BeforeDrag.AddListener(OnBeginMove);
                sceneComponent.PositionHandle.Drag.AddListener(OnMove);
                sceneComponent.PositionHandle.Drop.AddListener(OnEndMove);
            }

            if (sceneComponent.RotationHandle != null)
            {
                sceneComponent.RotationHandle.BeforeDrag.AddListener(OnBeginRotate);
                sceneComponent.RotationHandle.Drag.AddListener(OnRotate);
                sceneComponent.RotationHandle.Drop.AddListener(OnEndRotate);
            }

            if (sceneComponent.ScaleHandle != null)
            {
                sceneComponent.ScaleHandle.BeforeDrag.AddListener(OnBeginScale);
                sceneComponent.ScaleHandle.Drag.AddListener(OnScale);
                sceneComponent.ScaleHandle.Drop.AddListener(OnEndScale);
            }

            TryCreateGizmos(sceneComponent);
        }

        protected override void Cleanup(RuntimeWindow window)
        {
            m_editor.Selection.SelectionChanged -= OnSelectionChanged;
            m_editor.Tools.ToolChanged -= OnToolChanged;

            IRuntimeSceneComponent sceneComponent;
            // An unregistered window has nothing to unhook and falls straight through to the count
            // check.
            if(m_windowToSceneComponent.TryGetValue(window, out sceneComponent))
            {
                if (sceneComponent.PositionHandle != null)
                {
                    sceneComponent.PositionHandle.BeforeDrag.RemoveListener(OnBeginMove);
                    sceneComponent.PositionHandle.Drag.RemoveListener(OnMove);
                    sceneComponent.PositionHandle.Drop.RemoveListener(OnEndMove);
                }

                if (sceneComponent.RotationHandle != null)
                {
                    sceneComponent.RotationHandle.BeforeDrag.RemoveListener(OnBeginRotate);
                    sceneComponent.RotationHandle.Drag.RemoveListener(OnRotate);
                    sceneComponent.RotationHandle.Drop.RemoveListener(OnEndRotate);
                }

                if (sceneComponent.ScaleHandle != null)
                {
                    sceneComponent.ScaleHandle.BeforeDrag.RemoveListener(OnBeginScale);
                    sceneComponent.ScaleHandle.Drag.RemoveListener(OnScale);
                    sceneComponent.ScaleHandle.Drop.RemoveListener(OnEndScale);
                }

                DestroyGizmos(sceneComponent);
                m_windowToSceneComponent.Remove(window);
            }

            // Other windows may still use the shared editor, so it is dropped only when none
            // remain.
            if (m_windowToSceneComponent.Count == 0)
            {
                m_editor = null;
            }
        }

        private void OnToolChanged()
        {
            // The gizmo type follows the editor's single current tool, so every window is rebuilt.
            foreach(IRuntimeSceneComponent sceneComponent in m_windowToSceneComponent.Values)
            {
                TryCreateGizmos(sceneComponent);
            }
        }

        private void OnSelectionChanged(Object[] unselectedObjects)
        {
            foreach (IRuntimeSceneComponent sceneComponent in m_windowToSceneComponent.Values)
            {
                TryCreateGizmos(sceneComponent);
            }
        }

        /// <summary>
        /// Replaces the scene component's gizmo with one for the current tool, aimed at the whole
        /// current selection. Destroying first keeps the Add calls below from meeting an existing
        /// key. With no active GameObject, or a tool other than Move, Rotate or Scale, the window
        /// is left with no gizmo.
        /// </summary>
        private void TryCreateGizmos(IRuntimeSceneComponent sceneComponent)
        {
            DestroyGizmos(sceneComponent);

            if (m_editor != null && m_editor.Selection != null)
            {
                if (m_editor.Selection.activeGameObject == null)
                {
                    return;
                }
            }

            ISettingsComponent settings = IOC.Resolve<ISettingsComponent>();
            IRuntimeHandlesComponent handles = IOC.Resolve<IRuntimeHandlesComponent>();

            switch (m_editor.Tools.Current)
            {
                case RuntimeTool.Move:
                    {
                        GameObject translationInfoGO = new GameObject("TranslationInfoGizmo");
                        // Deactivating before AddComponent delays the component's Awake and Start
                        // until activation, after the Window, TextPrefab and LineColor assignments
                        // below have run. The gizmo stays hidden until OnBeginMove shows it.
                        translationInfoGO.gameObject.SetActive(false);

                        TranslationInfoGizmo translationInfo = translationInfoGO.AddComponent<TranslationInfoGizmo>();
                        translationInfo.Window = sceneComponent.Window;
                        // This is true when no settings component resolves or the system is
                        // Metric, and false for any other system.
                        translationInfo.Metric = settings == null || settings.SystemOfMeasurement == SystemOfMeasurement.Metric;
                        // Targets are a snapshot. A later selection change rebuilds the gizmo
                        // rather than updating this array.
                        translationInfo.Targets = m_editor.Selection.gameObjects.Select(g => g.transform).ToArray();
                        translationInfo.transform.SetParent(sceneComponent.GameObject.transform, false);
                        translationInfo.TextPrefab = m_textPrefab;
                        translationInfo.LineColor = handles.Colors.SelectionColor;
                        m_translationGizmos.Add(sceneComponent, translationInfo);
                    }
                    break;
                case RuntimeTool.Rotate:
                    {
                        GameObject rotationInfoGO = new GameObject("RotationInfoGizmo");
                        rotationInfoGO.SetActive(false);

                        RotationInfoGizmo rotationInfo = rotationInfoGO.AddComponent<RotationInfoGizmo>();
                        rotationInfo.Window = sceneComponent.Window;
                        rotationInfo.Metric = settings == null || settings.SystemOfMeasurement == SystemOfMeasurement.Metric;
                        rotationInfo.Targets = m_editor.Selection.gameObjects.Select(g => g.transform).ToArray();
                        rotationInfo.transform.SetParent(sceneComponent.GameObject.transform, false);
                        rotationInfo.TextPrefab = m_textPrefab;
                        rotationInfo.LineColor = handles.Colors.SelectionColor;
                        m_rotationGizmos.Add(sceneComponent, rotationInfo);
                    }
                    break;
                case RuntimeTool.Scale:
                    {
                        GameObject dimensionsInfoGO = new GameObject("DimensionsInfoGizmo");
                        dimensionsInfoGO.SetActive(false);

                        DimensionsInfoGizmo dimensionInfo = dimensionsInfoGO.AddComponent<DimensionsInfoGizmo>();
                        dimensionInfo.Window = sceneComponent.Window;
                        dimensionInfo.Metric = settings == null || settings.SystemOfMeasurement == SystemOfMeasurement.Metric;
                        dimensionInfo.Targets = m_editor.Selection.gameObjects.Select(g => g.transform).ToArray();
                        dimensionInfo.transform.SetParent(sceneComponent.GameObject.transform, false);
                        dimensionInfo.TextPrefab = m_textPrefab;
                        dimensionInfo.LineColor = handles.Colors.SelectionColor;
                        m_dimensionGizmos.Add(sceneComponent, dimensionInfo);
                    }
                    break;
            }
        }

        /// <summary>
        /// Destroys and forgets whatever gizmo the scene component has in any of the three maps.
        /// Unity's overloaded null check skips a gizmo object that is already destroyed, but its
        /// key is still removed.
        /// </summary>
        private void DestroyGizmos(IRuntimeSceneComponent sceneComponent)
        {
            TranslationInfoGizmo translationInfo;
            if (m_translationGizmos.TryGetValue(sceneComponent, out translationInfo))
            {
                if (translationInfo != null)
                {
                    Destroy(translationInfo.gameObject);    
                }
                m_translationGizmos.Remove(sceneComponent);
            }

            RotationInfoGizmo rotationInfo;
            if(m_rotationGizmos.TryGetValue(sceneComponent, out rotationInfo))
            {
                if(rotationInfo != null)
                {
                    Destroy(rotationInfo.gameObject);
                }
                m_rotationGizmos.Remove(sceneComponent);
            }

            DimensionsInfoGizmo dimensionInfo;
            if (m_dimensionGizmos.TryGetValue(sceneComponent, out dimensionInfo))
            {
                if (dimensionInfo != null)
                {
                    Destroy(dimensionInfo.gameObject);
                }
                m_dimensionGizmos.Remove(sceneComponent);
            }
        }

        /// <summary>
        /// Every translation gizmo, in whichever window, records the handle position at drag start
        /// and becomes visible.
        /// </summary>
        private void OnBeginMove(BaseHandle handle)
        {
            foreach(TranslationInfoGizmo translationInfoGizmo in m_translationGizmos.Values)
            {
                translationInfoGizmo.gameObject.SetActive(true);
                translationInfoGizmo.StartPosition = handle.Position;
            }
        }

        /// <summary>
        /// Each drag step moves the end point and redraws, so the readout is the straight distance
        /// from the drag start to the handle's current position.
        /// </summary>
        private void OnMove(BaseHandle handle)
        {
            foreach (TranslationInfoGizmo translationInfoGizmo in m_translationGizmos.Values)
            {
                translationInfoGizmo.EndPosition = handle.Position;
                translationInfoGizmo.Refresh();
            }
        }

        /// <summary>
        /// The gizmos are hidden, not destroyed. They are reused on the next drag until the
        /// selection or tool changes.
        /// </summary>
        private void OnEndMove(BaseHandle handle)
        {
            foreach (TranslationInfoGizmo translationInfoGizmo in m_translationGizmos.Values)
            {
                translationInfoGizmo.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Holds the target rotation at drag start as one value shared by all windows. OnRotate
        /// divides it out in global pivot mode.
        /// </summary>
        private Quaternion m_startRotation;
        private void OnBeginRotate(BaseHandle handle)
        {
            m_startRotation = handle.Target.rotation;
            foreach (RotationInfoGizmo rotationInfoGizmo in m_rotationGizmos.Values)
            {
                rotationInfoGizmo.gameObject.SetActive(true);
                rotationInfoGizmo.Position = handle.Position;
                // In global pivot mode the arc starts from identity; in local mode it starts from
                // the target's own rotation.
                rotationInfoGizmo.StartRotation = m_editor.Tools.PivotRotation == RuntimePivotRotation.Global ? Quaternion.identity : m_startRotation;
                // Dragging the Y axis uses forward as the reference direction, because up is
                // parallel to that axis.
                rotationInfoGizmo.Up = handle.SelectedAxis == RuntimeHandleAxis.Y ? Vector3.forward : Vector3.up;
            }
        }

        private void OnRotate(BaseHandle handle)
        {
            foreach (RotationInfoGizmo rotationInfoGizmo in m_rotationGizmos.Values)
            {
                // In global mode this passes the rotation added since drag start, the current
                // rotation times the inverse of the start. For example, a target turned from 30°
                // to 75° about Y gives 45°. In local mode it passes the current rotation, paired
                // with the local start set in OnBeginRotate.
                rotationInfoGizmo.EndRotation = m_editor.Tools.PivotRotation == RuntimePivotRotation.Global ? handle.Target.rotation * Quaternion.Inverse(m_startRotation) : handle.Target.rotation;
                rotationInfoGizmo.Refresh();
            }
        }

        private void OnEndRotate(BaseHandle handle)
        {
            foreach (RotationInfoGizmo rotationInfoGizmo in m_rotationGizmos.Values)
            {
                rotationInfoGizmo.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// This only activates the gizmos; position and rotation are first supplied on the first
        /// Drag step.
        /// </summary>
        private void OnBeginScale(BaseHandle handle)
        {
            foreach (DimensionsInfoGizmo dimensionInfoGizmo in m_dimensionGizmos.Values)
            {
                dimensionInfoGizmo.gameObject.SetActive(true);
            }
        }

        private void OnScale(BaseHandle handle)
        {
            foreach (DimensionsInfoGizmo dimensionInfoGizmo in m_dimensionGizmos.Values)
            {
                // Position and rotation come from the handle's target, not the handle, and are
                // renewed on every drag step.
                dimensionInfoGizmo.Position = handle.Target.position;
                dimensionInfoGizmo.Rotation = handle.Target.rotation;
                dimensionInfoGizmo.Refresh();
            }
        }

        private void OnEndScale(BaseHandle handle)
        {
            foreach (DimensionsInfoGizmo dimensionInfoGizmo in m_dimensionGizmos.Values)
            {
                dimensionInfoGizmo.gameObject.SetActive(false);
            }
        }
    }
}
