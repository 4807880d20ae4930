using UnityEngine;
using UnityEngine.UI;

namespace Battlehub.RTEditor {
    /// <summary>
    /// Start page panel manager. Start page panel allows to open the tutorials.
    /// </summary>
    public class _3DLPStartPagePanelManager : PanelManager {

        // Overrides == == == == == == == == == == == ==
        /// <summary>
        /// Creates properties for the interface.
        /// </summary>
        public override void CreateProperties() {

            base.CreateProperties();
        }

        /// <summary>
        /// Overrided
        /// Initializes panel on awake.
        /// </summary>
        public override void Init() {
            base.Init();
            CreateProperties();
            SetupInputFieldListeners();
            ClearPanel();
        }

        public override void OnDestroy() {
            
        }

        /// <summary>
        /// Overrided: Clears the panel down to an empty state
        /// </summary>
        public override void ClearPanel() {
            base.ClearPanel();

        }

        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay) {
            base.UpdatePanel(_objectDataDisplay);

        }

        public override void UpdateActiveEditors() {
            base.UpdateActiveEditors();

        }

        public override void UpdateEditorValues(bool bTransformOnly = false) {
            base.UpdateEditorValues(bTransformOnly);

        }

        public override void SetupInputFieldListeners() {
            base.SetupInputFieldListeners();

        }

        public void LaunchCraneSearchTutorial() {
            // The tutorial page is opened on the same remote host the planning server uses.
            Application.OpenURL(URILibrary.GetRemoteHost() + "/Tutorials/tutCraneSearch.aspx");
        }

    }
}
