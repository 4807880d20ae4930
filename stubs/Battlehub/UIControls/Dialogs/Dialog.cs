// Stand-in for Battlehub.UIControls.Dialogs.Dialog (runtime-editor asset): a dialog with header, text and OK/Cancel buttons; a click runs the handler, then closes the dialog unless the handler cancels.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Battlehub.UIControls.Dialogs
{
    public class Dialog : MonoBehaviour
    {
        public event DialogAction<DialogCancelArgs> Ok;
        public event DialogAction<DialogCancelArgs> Cancel;

        public Button m_okButton;
        public Button m_cancelButton;

        // Where a dialog's own rows are placed, and the file name field of the save/open dialogs.
        public Transform ContentContainer;
        public TMP_InputField fileNameIF;

        public string CancelText
        {
            get { return ButtonText(m_cancelButton); }
            set { SetButtonText(m_cancelButton, value); }
        }

        public bool IsOkVisible
        {
            get { return m_okButton != null && m_okButton.gameObject.activeSelf; }
            set { if (m_okButton != null) m_okButton.gameObject.SetActive(value); }
        }

        public bool IsCancelVisible
        {
            get { return m_cancelButton != null && m_cancelButton.gameObject.activeSelf; }
            set { if (m_cancelButton != null) m_cancelButton.gameObject.SetActive(value); }
        }

        private void Start()
        {
            if (m_okButton != null)
            {
                m_okButton.onClick.AddListener(OnOkClick);
            }
            if (m_cancelButton != null)
            {
                m_cancelButton.onClick.AddListener(OnCancelClick);
            }
        }

        public void Close()
        {
            Destroy(gameObject);
        }

        // Closes with a result: with raiseEvents, true raises Ok and false raises Cancel (a handler
        // can't keep it open here); null raises neither. No action is attached to the buttons
        // headless, so invokeActions changes nothing.
        public void Close(bool? result, bool raiseEvents, bool invokeActions)
        {
            if (raiseEvents && result.HasValue)
            {
                DialogAction<DialogCancelArgs> action = result.Value ? Ok : Cancel;
                if (action != null)
                {
                    action(this, new DialogCancelArgs());
                }
            }
            Close();
        }

        private void OnOkClick()
        {
            Raise(Ok);
        }

        private void OnCancelClick()
        {
            Raise(Cancel);
        }

        private void Raise(DialogAction<DialogCancelArgs> action)
        {
            DialogCancelArgs args = new DialogCancelArgs();
            if (action != null)
            {
                action(this, args);
            }
            if (!args.Cancel)
            {
                Close();
            }
        }

        private static string ButtonText(Button button)
        {
            TextMeshProUGUI text = button != null ? button.GetComponentInChildren<TextMeshProUGUI>(true) : null;
            return text != null ? text.text : null;
        }

        private static void SetButtonText(Button button, string value)
        {
            TextMeshProUGUI text = button != null ? button.GetComponentInChildren<TextMeshProUGUI>(true) : null;
            if (text != null)
            {
                text.text = value;
            }
        }
    }
}
