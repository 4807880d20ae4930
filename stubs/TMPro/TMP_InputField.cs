// Stand-in for TMPro.TMP_InputField (TextMesh Pro): holds its text; setting it runs onValueChanged. Selecting it (through the
// EventSystem) gives it focus, losing the selection ends the edit: onEndEdit, then onDeselect, run with the text.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable
    {
        public enum ContentType
        {
            Standard = 0,
            IntegerNumber = 2,
            DecimalNumber = 3
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class SelectionEvent : UnityEvent<string>
        {
        }

        string m_Text = "";
        bool m_HasFocus;

        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

        public SelectionEvent onDeselect { get; set; } = new SelectionEvent();

        public ContentType contentType { get; set; }

        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? "";
                if (m_Text == value) return;
                m_Text = value;
                onValueChanged.Invoke(m_Text);
            }
        }

        public bool isFocused
        {
            get { return m_HasFocus; }
        }

        // Redraws the label from the text; headless there is no label to draw.
        public void ForceLabelUpdate()
        {
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            if (IsActive() && IsInteractable()) m_HasFocus = true;
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            if (m_HasFocus)
            {
                m_HasFocus = false;
                onEndEdit.Invoke(m_Text);
            }
            base.OnDeselect(eventData);
            onDeselect.Invoke(m_Text);
        }
    }
}
