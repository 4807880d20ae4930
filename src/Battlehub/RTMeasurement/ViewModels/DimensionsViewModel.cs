/*
 * Exposes to UI bindings the selection's name and the width, height and length of its bounds,
 * measured in the frame of the active transform handle. A selection change refreshes both the name
 * and the dimensions. While any key or mouse button is held, Update refreshes the dimensions at
 * most every 0.1 seconds, so they follow a drag. Width, Height and Length notify only when their
 * value changes, while the formatted Dimensions string is computed on read and announced at the
 * end of every RefreshDimensions.
 */
using System.Linq;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.RTEditor.ViewModels;
using Battlehub.RTHandles;
using UnityEngine;
using UnityWeld.Binding;

namespace Battlehub.RTMeasurement.ViewModels
{
    [Binding]
    public class DimensionsViewModel : ViewModelBase
    {
        private string m_gameObjectName;
        [Binding]
        public string GameObjectName
        {
            get { return m_gameObjectName; }
            set
            {
                if(m_gameObjectName != value)
                {
                    m_gameObjectName = value;
                    RaisePropertyChanged("GameObjectName");
                }
            }
        }

        /// <summary>
        /// Each value is formatted with two decimals in metric, or as feet and inches otherwise;
        /// metric is assumed when no settings component resolves. For example, 1.5, 2 and 0.75 give
        /// W: 1.50 H: 2.00 L: 0.75. The string is empty when no visible object is selected.
        /// </summary>
        [Binding]
        public string Dimensions
        {
            get
            {
                if(!SelectedGameObjects.Any())
                {
                    return string.Empty;
                }

                bool metric = true;
                ISettingsComponent settings = IOC.Resolve<ISettingsComponent>();
                if (settings != null)
                {
                    metric = settings.SystemOfMeasurement == SystemOfMeasurement.Metric;
                }

                string width = metric ? Width.ToString("F2") : UnitsConverter.MetersToFeetInches(Width);
                string height = metric ? Height.ToString("F2") : UnitsConverter.MetersToFeetInches(Height);
                string length = metric ? Length.ToString("F2") : UnitsConverter.MetersToFeetInches(Length);

                return "W: " + width + " H: " + height + " L: " + length;
            }
        }

        private float m_width;
        [Binding]
        public float Width
        {
            get { return m_width; }
            set
            {
                if(m_width != value)
                {
                    m_width = value;
                    RaisePropertyChanged("Width");
                }
            }
        }

        private float m_height;
        [Binding]
        public float Height
        {
            get { return m_height; }
            set
            {
                if (m_height != value)
                {
                    m_height = value;
                    RaisePropertyChanged("Height");
                }
            }
        }

        private float m_length;
        [Binding]
        public float Length
        {
            get { return m_length; }
            set
            {
                if (m_length != value)
                {
                    m_length = value;
                    RaisePropertyChanged("Length");
                }
            }
        }

        private IRTE m_editor;


        /// <summary>
        /// Drops objects with any hide flag set. The Where query is lazy and the getter reads the
        /// selection again on each use, so callers always see the current selection. A missing
        /// editor, selection or array yields an empty sequence.
        /// </summary>
        private System.Collections.Generic.IEnumerable<GameObject> SelectedGameObjects
        {
            get
            {
                if (m_editor == null || m_editor.Selection == null)
                {
                    return new GameObject[0];
                }

                GameObject[] objects = m_editor.Selection.gameObjects;
                if (objects == null)
                {
                    return new GameObject[0];
                }

                return objects.Where(go => go.hideFlags == HideFlags.None);
            }
        }

        /// <summary>
        /// Fills the name and dimensions once, so the view is correct before the first selection
        /// change.
        /// </summary>
        private void Start()
        {
            m_editor = IOC.Resolve<IRTE>();
            m_editor.Selection.SelectionChanged += OnSelectionChanged;

            RefreshGameObjectName();
            RefreshDimensions();
        }

        /// <summary>
        /// The null check covers the case where Start never ran, leaving nothing to unhook.
        /// </summary>
        private void OnDestroy()
        {
            if(m_editor != null)
            {
                m_editor.Selection.SelectionChanged -= OnSelectionChanged;
                m_editor = null;
            }
        }

        private float m_nextUpdateTime;
        private void Update()
        {
            // Input.anyKey also counts held mouse buttons, so a handle drag keeps refreshing. The
            // 0.1 s gate limits the bounds calculation to about ten times a second.
            if (m_nextUpdateTime < Time.time && Input.anyKey)
            {
                m_nextUpdateTime = Time.time + 0.1f;
                RefreshDimensions();
            }
        }

        private void OnSelectionChanged(Object[] unselectedObjects)
        {
            RefreshGameObjectName();
            RefreshDimensions();
        }

        private void RefreshGameObjectName()
        {
            if (!SelectedGameObjects.Any())
            {
                GameObjectName = string.Empty;
                return;
            }

            // More than one visible object shows Multiple instead of a name.
            if(SelectedGameObjects.Count() > 1)
            {
                GameObjectName = "Multiple";
                return;
            }

            GameObjectName = SelectedGameObjects.First().name;
        }

        /// <summary>
        /// Takes the frame from the current tool's handle, using the handle's position and its
        /// target's rotation. It falls back to the origin and identity when there is no scene
        /// window, selection component or matching handle with a target. The bounds size of the
        /// visible selection in that frame becomes Width (x), Height (y) and Length (z).
        /// </summary>
        private void RefreshDimensions()
        {
            Vector3 position = Vector3.zero;
            Quaternion rotation = Quaternion.identity;

            RuntimeWindow sceneWindow = m_editor.GetWindow(RuntimeWindowType.Scene);
            if(sceneWindow != null)
            {
                IRuntimeSelectionComponent sceneComponent = sceneWindow.IOCContainer.Resolve<IRuntimeSelectionComponent>();
                if(sceneComponent != null)
                {
                    if (m_editor.Tools.Current == RuntimeTool.Move && sceneComponent.PositionHandle != null && sceneComponent.PositionHandle.Target != null)
                    {
                        position = sceneComponent.PositionHandle.Position;
                        rotation = sceneComponent.PositionHandle.Target.rotation;        
                    }
                    else if (m_editor.Tools.Current == RuntimeTool.Rotate && sceneComponent.RotationHandle != null && sceneComponent.RotationHandle.Target != null)
                    {
                        position = sceneComponent.RotationHandle.Position;
                        rotation = sceneComponent.RotationHandle.Target.rotation;
                    }
                    else if (m_editor.Tools.Current == RuntimeTool.Scale && sceneComponent.ScaleHandle != null && sceneComponent.ScaleHandle.Target != null)
                    {
                        position = sceneComponent.ScaleHandle.Position;
                        rotation = sceneComponent.ScaleHandle.Target.rotation;
                    }
                }     
            }

            // All three become zero here, which Dimensions ignores by returning an empty string.
            if(!SelectedGameObjects.Any())
            {
                Width = 0;
                Height = 0;
                Length = 0;
            }
            else
            {
                Bounds bounds = DimensionsHelper.GetLocalSpaceBounds(SelectedGameObjects.Select(go => go.transform).ToList(),
                position,
                rotation);

                Width = bounds.size.x;
                Height = bounds.size.y;
                Length = bounds.size.z;
            }

            // Dimensions has no setter, so it is announced after every recompute, even when no
            // component changed.
            RaisePropertyChanged("Dimensions");
        }
    }
}
