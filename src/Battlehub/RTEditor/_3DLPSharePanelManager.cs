using Battlehub.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Battlehub.RTEditor {
    /// <summary>
    /// Share panel manager. Share panel shows the share link and notes of the lift plan.
    /// </summary>
    public class _3DLPSharePanelManager : NetworkedPanelManager {

        // Private Variables --


        private ShareLiftPlanParameter panelParameter;

        // Serialized Fields --
        [SerializeField] private StringEditor m_NotesDisplayed;
        [SerializeField] private StringEditor m_ShareLink;



        // Public Variables --
        public string NotesDisplayed {
            get {
                return notesDisplayed;
            }
            set {
                notesDisplayed = value;
            }
        }

        private string notesDisplayed;

        /// <summary>
        /// Share link
        /// </summary>
        public string ShareLink {
            get {
                return shareLink;
            }
            set {
                shareLink = value;
            }
        }
        private string shareLink;

        private ShareLiftPlanParameter PanelParameter {
            get {
                if (panelParameter == null) {
                    panelParameter = new ShareLiftPlanParameter();
                }

                return panelParameter;
            }
            set {
                panelParameter = value;
            }
        }

        // Overrides --
        /// <summary>
        /// Creates properties for the interface.
        /// </summary>
        public override void CreateProperties() {

            base.CreateProperties();

            BHPropertyUtil.CreateProperty(m_NotesDisplayed, this, Strong.PropertyInfo((_3DLPSharePanelManager x) => x.NotesDisplayed, null), m_localization, "ID_RTEditor_3DLPSharePanelManager_NotesDisplayed", "Notes Displayed:");
            // Empty label: the link field is shown without a caption.
            BHPropertyUtil.CreateProperty(m_ShareLink, this, Strong.PropertyInfo((_3DLPSharePanelManager x) => x.ShareLink, null), m_localization, "ID_RTEditor_3DLPSharePanelManager_ShareLink", "");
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
            RequestServerUpdate();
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


        public override void UpdateMenu(AbstractParameter _abstractParameter) {
            PanelParameter = (ShareLiftPlanParameter)_abstractParameter;

            // Without a link ID no URL is built and the field is blanked, so old links are not
            // shown again.
            if ( !string.IsNullOrEmpty(PanelParameter.linkID)) {
                ShareLink = URILibrary.ShareLink(PanelParameter.linkID);
            }
            else {
                ShareLink = "";
            }

            NotesDisplayed = PanelParameter.notes;

        }

        /// <summary>
        /// Overrided from NetworkedPanelManager
        /// </summary>
        /// <returns></returns>
        public override string GetURI() {
            return URILibrary.ShareLiftPlan();
        }

        /// <summary>
        /// overrided from NetworkedPanelManager
        /// </summary>
        /// <returns></returns>
        public override string GetCommandName() {
            return "ShareLiftPlanCommand";
        }

        /// <summary>
        /// Overrided
        /// Used by the NetworkedPanelManager to send the data to the server.
        /// </summary>
        /// <returns></returns>
        public override AbstractParameter GetUpdatedParameter() {
            // Only the notes go back to the server; edits to the link field are never copied into
            // the parameter.
            PanelParameter.notes = NotesDisplayed;
            return PanelParameter;
        }

        /// <summary>
        /// On end edit calls
        /// </summary>
        public override void SetupInputFieldListeners() {
            base.SetupInputFieldListeners();
            BHPropertyUtil.OnEndEditListenerToIF(m_NotesDisplayed.transform, SetNotesDisplayed);
            BHPropertyUtil.OnEndEditListenerToIF(m_ShareLink.transform, SetShareLink);

        }

        private void SetShareLink() {
            
        }

        private void SetNotesDisplayed() {
            
        }



        public void LaunchViewPreview() {
            Application.OpenURL("");
        }

        public void UpdateNotes() {
            Application.OpenURL("");
        }

        /// <summary>
        /// Sends the URL off to open in the browser.
        /// </summary>
        public void OpenPreview() {
            // Does nothing until the server has supplied a link ID.
            if ( !string.IsNullOrEmpty(PanelParameter.linkID)) {
                Application.OpenURL(URILibrary.ShareLink(PanelParameter.linkID));
            }
        }
    }
}
