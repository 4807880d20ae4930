/*
 * Lists the custom dimensions held by the MeasuringToolDimensionsManager singleton, one toggler
 * each, rebuilding the whole list on enable and whenever MeasurementsChanged fires. The draw
 * button toggles drawing on the scene's DrawMeasurement. The cancel hotkey is enabled only while
 * this panel is enabled and cancels that drawing.
 */
using TalraRix.Common;
using System.Collections.Generic;
using UnityEngine;
#region NOVA_SOFTWARE
using NovaSamples.UIControls;
using UnityEngine.InputSystem;
#endregion

namespace NovaEditors
{
    public class MeasuringToolPanelManager : Battlehub.RTEditor.PanelManager
    {
        #region VARIABLES

        [Header("Draw Dimensions")]
        [SerializeField]
        private Button customDimensionButton;

        [Header("Measurement Toggles")]
        [SerializeField]
        public Transform measuringToolDimensionsContainer;
        [SerializeField]
        private GameObject measurementToolTogglerPrefab;

        /// <summary>
        /// Togglers made by CreateCustomDimensionsUI, all destroyed at the start of each rebuild.
        /// </summary>
        List<GameObject> togglerList = new List<GameObject>();

        private HotKeyInputActions actions;

        /// <summary>
        /// Get the reference to the DrawMeasurement
        /// </summary>
        private DrawMeasurement DrawMeasurement
        {
            get
            {
                // Looked up on first use; while none exists, the search repeats on each access.
                if (drawMeasurement == null)
                {
                    drawMeasurement = FindObjectOfType<DrawMeasurement>();
                }
                return drawMeasurement;
            }
        }
        /// <summary>
        /// A reference to the DrawMeasurement script
        /// </summary>
        private DrawMeasurement drawMeasurement;
        #endregion

        #region UNITY_CALLS

        private void Awake()
        {
            // Created in Awake so the action map exists before OnEnable subscribes to it.
            actions = new HotKeyInputActions();
        }

        void OnEnable()
        {
            customDimensionButton.OnClicked.AddListener(OnCustomDimensionClick);

            MeasuringToolDimensionsManager.MeasurementsChanged += CreateCustomDimensionsUI;
            CreateCustomDimensionsUI();

            // The handler is attached before the action is enabled and runs only on the action's
            // started phase.
            actions._3DLP.CancelAction.started += CancelNewDimension;

            actions._3DLP.CancelAction.Enable();
        }

        void OnDisable()
        {
            customDimensionButton.OnClicked.RemoveListener(OnCustomDimensionClick);

            MeasuringToolDimensionsManager.MeasurementsChanged -= CreateCustomDimensionsUI;

            actions._3DLP.CancelAction.started -= CancelNewDimension;

            actions._3DLP.CancelAction.Disable();
        }

        private void CancelNewDimension(InputAction.CallbackContext context)
        {
            DrawMeasurement.CancelAction();
        }

        public void OnCustomDimensionClick()
        {
            DrawMeasurement.ToggleAction();
        }

        private void CreateCustomDimensionsUI()
        {
            // Old togglers are destroyed first, so each rebuild leaves one toggler per custom
            // dimension, in list order.
            Utilities.DestroyObjectsInList(togglerList);

            for (int i = 0; i < IXTELIXSingleton<MeasuringToolDimensionsManager>.Instance.customDimensions.Count; i++)
            {
                GameObject newToggle = Instantiate(measurementToolTogglerPrefab, measuringToolDimensionsContainer);
                newToggle.GetComponent<MeasuringToolToggler>().Init(IXTELIXSingleton<MeasuringToolDimensionsManager>.Instance.customDimensions[i]);
                togglerList.Add(newToggle);
            }
        }

        #endregion
    }
}
