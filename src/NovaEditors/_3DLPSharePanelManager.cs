/*
 * Binds a share panel to a lift-plan sharing parameter that is fetched from and posted back to the
 * server through the NetworkedPanelManager base. On enable it subscribes to server and settings
 * events, wires its editors so that edits schedule an end-of-frame send, and asks for the current
 * state. UpdateMenu then fills the URL and notes fields from the parameter that arrives, and
 * GetUpdatedParameter supplies the outgoing one. The two buttons open or copy the share link, and
 * OnDisable removes every subscription OnEnable adds.
 */
using Battlehub.RTEditor;
using Nova;
using NovaSamples.UIControls;
using UnityEngine;

namespace NovaEditors
{
    public class _3DLPSharePanelManager : NetworkedPanelManager
    {
        private TextField[] textFields;
        
        private ShareLiftPlanParameter panelParameter;
        
        private ShareLiftPlanParameter PanelParameter
        {
            // Created on first read, so GetUpdatedParameter and OpenPreview have an object to use
            // before any parameter has been received.
            get => panelParameter ?? (panelParameter = new ShareLiftPlanParameter());
            set => panelParameter = value;
        }

        //Module Editors
        [Header("Editors")]
        [SerializeField] private StringEditor URLField;
        [SerializeField] private StringEditor NotesField;
        
        //Module Buttons
        [Header("Buttons")]
        [SerializeField] private Button previewButton;
        [SerializeField] private Button copyURLButton;
        
        private void OnEnable()
        {
            // The true argument includes inactive children, so fields in hidden sections are also
            // reset by HideFieldVisuals.
            textFields = GetComponentsInChildren<TextField>(true);
            
            CommLineOut.PostToServerComplete += RequestServerUpdate;
            // Attached before the request below is sent, so a settings change raised in response
            // reaches UpdateMenu.
            ShareLiftPlanCommand.SettingsChanged += UpdateMenu;
            
            SetupInputFieldListeners();
            RequestServerUpdate();

            TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;

            previewButton.Clicked += OpenPreview;
            copyURLButton.Clicked += CopyURL;
        }
        
        private void OnDisable()
        {
            ShareLiftPlanCommand.SettingsChanged -= UpdateMenu;
            RemoveInputFieldListeners();
            CommLineOut.PostToServerComplete -= RequestServerUpdate;
            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;

            previewButton.Clicked -= OpenPreview;
            copyURLButton.Clicked -= CopyURL;
        }
        
        public override void SetupInputFieldListeners()
        {
            URLField.ValueChanged += SendUpdatesAtEndOfFrame;
            NotesField.ValueChanged += SendUpdatesAtEndOfFrame;
            // Notes sends on focus loss as well as on every value change.
            NotesField.FocusLost += SendUpdatesAtEndOfFrame;
        }

        public void RemoveInputFieldListeners()
        {
            URLField.ValueChanged -= SendUpdatesAtEndOfFrame;
            NotesField.ValueChanged -= SendUpdatesAtEndOfFrame;
            NotesField.FocusLost -= SendUpdatesAtEndOfFrame;
        }

        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            // The cast throws if a parameter of another type is passed in.
            PanelParameter = (ShareLiftPlanParameter)_abstractParameter;

            // A null or empty linkID clears the URL field instead of building a link from it.
            if(!string.IsNullOrEmpty(PanelParameter.linkID))
            {
                URLField.SetValue(URILibrary.ShareLink(PanelParameter.linkID), false);
            }
            else
            {
                URLField.SetValue("", false);
            }
            
            NotesField.SetValue(PanelParameter.notes, false);
            
            HideFieldVisuals();
        }       
        
        public override string GetURI()
        {
            return URILibrary.ShareLiftPlan();
        }

        public override string GetCommandName()
        {
            return "ShareLiftPlanCommand";
        }

        public override AbstractParameter GetUpdatedParameter()
        {
            // Only notes is copied back; the URL field's text is never written into the parameter,
            // so linkID goes out as last received.
            PanelParameter.notes = NotesField.GetValue();
            return PanelParameter;
        }
        
        private void HideFieldVisuals()
        {
            foreach(var f in textFields)
            {
                f.HideAllVisuals();
            }
        }

        #region Button Listeners

        public void OpenPreview()
        {
            // Does nothing until a linkID has been received.
            if(!string.IsNullOrEmpty(PanelParameter.linkID))
            {
                Application.OpenURL(URILibrary.ShareLink(PanelParameter.linkID));
            }
        }

        private void CopyURL()
        {
            // Copies the field text as shown, which is an empty string when no link exists.
            GUIUtility.systemCopyBuffer = URLField.GetValue();
        }
        
        #endregion
    }
}
