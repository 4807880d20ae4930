/*
 * Panel that adds nothing to its PanelManager base: every override calls only the base version,
 * and OnDestroy is empty.
 */
namespace Battlehub.RTEditor
{
    public class LMIPanel : PanelManager
    {
        public override void InitInspectors()
        {
            base.InitInspectors();
        }

        public override void CreateProperties()
        {
            base.CreateProperties();
        }

        /// <summary>
        /// Runs base Init, then CreateProperties, SetupInputFieldListeners and ClearPanel, in that
        /// order.
        /// </summary>
        public override void Init()
        {
            base.Init();
            CreateProperties();
            SetupInputFieldListeners();
            ClearPanel();
        }

        public void OnDestroy()
        {
        }

        public override void ClearPanel()
        {
            base.ClearPanel();
        }

        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {
            base.UpdatePanel(_objectDataDisplay);
        }

        public override void UpdateActiveEditors()
        {
            base.UpdateActiveEditors();
        }

        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            base.UpdateEditorValues(bTransformOnly);
        }

        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();
        }
    }
}
