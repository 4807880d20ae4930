using Battlehub.RTCommon;
using Battlehub.UIControls;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Battlehub.RTEditor
{
    /// <summary>
    /// The controller class for the Corporate Feature tab within Customize within the quick actions panel. 
    /// </summary>
    public class _3DLPCorporateFeaturePanelManager : PanelManager
    {
        /// <summary>
        /// Initialize things to do with inspectors
        /// </summary>
        public override void InitInspectors()
        {
            // Every override in this class only forwards to PanelManager, so this panel behaves
            // the same as the base.
            base.InitInspectors();
        }

        /// <summary>
        /// Creates properties based on panel information available.
        /// </summary>
        public override void CreateProperties()
        {
            // The base class creates its properties. This panel adds none of its own.
            base.CreateProperties();
        }

        /// <summary>
        /// Initial setup method.  Called to get things setup before running.
        /// </summary>
        public override void Init()
        {
            // The order matters. Properties are created before listeners are attached. The panel
            // is then cleared, so it starts out empty.
            base.Init();
            CreateProperties();
            SetupInputFieldListeners();
            ClearPanel();
        }

        /// <summary>
        /// To be executed when panel or scene is destroyed.
        /// </summary>
        public override void OnDestroy()
        {
        }

        /// <summary>
        /// Clears the panel of all data to be shown.
        /// </summary>
        public override void ClearPanel()
        {
            // Only the base clearing runs.
            base.ClearPanel();
        }
        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {
            // The selected object is handled entirely by the base class.
            base.UpdatePanel(_objectDataDisplay);
        }

        /// <summary>
        /// Updates editors which are currently active.
        /// Overrides the parent class UpdateActiveEditors method.
        /// </summary>
        public override void UpdateActiveEditors()
        {
            base.UpdateActiveEditors();
        }

        /// <summary>
        /// Updates the editor values based on the selected object
        /// Overrides the parent class UpdateEditorValues method.
        /// </summary>
        /// <param name="bTransformOnly">OPTIONAL: bool = False</param>
        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            // The flag is passed through unchanged.
            base.UpdateEditorValues(bTransformOnly);
        }

        /// <summary>
        /// Sets up the input field listeners
        /// Overrides the parent class method.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            // Only the base listeners are set up.
            base.SetupInputFieldListeners();
        }
    }
}
