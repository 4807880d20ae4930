/*
 * A row in a clearance list that shows a label, a visibility toggle and a zoom button for one
 * clearance measurement. One of the two Init overloads runs per row. It stores the panel manager,
 * sets the toggle and label, and names the GameObject with the ID that GetID later reads. While
 * the row is enabled, toggle changes go to whichever manager was stored. The zoom button focuses
 * the camera controller on the stored measurement display.
 */
using Nova;
using UnityEngine;

namespace NovaEditors
{
    public class ClearanceLevelToggler : MonoBehaviour
    {
        [SerializeField]
        private TextBlock label;

        [SerializeField]
        private BoolEditor toggleVisibility;

        /// <summary>
        /// Set only by Init. ZoomOnDimension uses its gameObject as the object to focus on.
        /// </summary>
        private ClearanceMeasurementDisplay clearanceMeasurementDisplay;

        [SerializeField]
        private NovaSamples.UIControls.Button zoomOnDimension;

        public BoolEditor ToggleVisibility
        {
            get { return toggleVisibility; }
            set { toggleVisibility = value; }
        }

        public ClearancesToWorldPanelManager ClearancesToWorldPanelManager { get; set; } //Controls when the dimension is visible
        public ClearancesToCranesPanelManager ClearancesToCranesPanelManager { get; set; } //Controls when the dimension is visible

        /// <summary>
        /// World-panel variant. Only a row on the currently shown page reports its toggle state to
        /// the manager straight away; other rows wait for a user change.
        /// </summary>
        public void Init(ClearancesToWorldPanelManager _ClearancesToWorldPanelManager, bool isOn, string _label, string objName, ClearanceMeasurementDisplay _clearanceMeasurementDisplay, bool _isOnActivePage)
        {
            ClearancesToWorldPanelManager = _ClearancesToWorldPanelManager;
            toggleVisibility.SetValue(isOn);

            label.Text = _label;
            name = objName;

            clearanceMeasurementDisplay = _clearanceMeasurementDisplay;

            if (_isOnActivePage)
                ClearancesToWorldPanelManager?.ToggleClearanceLevel(toggleVisibility.GetValue(), GetID());
        }

        /// <summary>
        /// Crane-panel variant. It does the same steps as the world variant and also resets the
        /// local scale to (1,1,1) under its parent page, whatever scale the prefab had.
        /// </summary>
        public void Init(ClearancesToCranesPanelManager _ClearancesToCranesPanelManager, bool isOn, string _label, string objName, ClearanceMeasurementDisplay _clearanceMeasurementDisplay, bool _isOnActivePage)
        {
            ClearancesToCranesPanelManager = _ClearancesToCranesPanelManager;
            toggleVisibility.SetValue(isOn);

            label.Text = _label;
            this.name = objName;
            transform.localScale = Vector3.one;
            
            clearanceMeasurementDisplay = _clearanceMeasurementDisplay;

            if (_isOnActivePage)
                ClearancesToCranesPanelManager?.ToggleClearanceLevel(toggleVisibility.GetValue(), GetID());
        }

        void OnEnable()
        {
            zoomOnDimension.OnClicked.AddListener(ZoomOnDimension);
            toggleVisibility.OnValueChanged += OnVisibilityChanged;
        }

        void OnDisable()
        {
            zoomOnDimension.OnClicked.RemoveListener(ZoomOnDimension);
            toggleVisibility.OnValueChanged -= OnVisibilityChanged;
        }

        private void ZoomOnDimension()
        {
            if (IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.gameObject != null)
            {
                IXTELIXSingleton<A1ABHEventController>.Instance.FocusOnObject(clearanceMeasurementDisplay.gameObject, 5);
            }
        }

        /// <summary>
        /// Both managers are tried. The ?. operators skip whichever one was never assigned, so a
        /// row built by one Init overload reaches only that manager.
        /// </summary>
        private void OnVisibilityChanged(bool visible)
        {
            ClearancesToWorldPanelManager?.ToggleClearanceLevel(visible, GetID());
            ClearancesToCranesPanelManager?.ToggleClearanceLevel(visible, GetID());
        }
        /// <summary>
        /// The GameObject name must be an integer string: "3" gives 3, and a non-numeric name makes
        /// int.Parse throw FormatException.
        /// </summary>
        private int GetID()
        {
            return int.Parse(name);
        }
    }
}
