// Stand-in for UnityEngine.UI.InputField (Unity UI, legacy): holds its text; setting it runs onValueChanged and shows or hides the placeholder,
// losing focus (deselect) runs onEndEdit.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        string m_Text = "";
        bool m_HasFocus;

        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

        public Graphic placeholder { get; set; }

        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? "";
                if (m_Text == value) return;
                m_Text = value;
                UpdateLabel();
                onValueChanged.Invoke(m_Text);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateLabel();
        }

        // The placeholder shows only while the text is empty.
        void UpdateLabel()
        {
            if (placeholder != null) placeholder.enabled = string.IsNullOrEmpty(m_Text);
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            m_HasFocus = true;
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            if (m_HasFocus)
            {
                m_HasFocus = false;
                onEndEdit.Invoke(m_Text);
            }
            base.OnDeselect(eventData);
        }
    }
}
