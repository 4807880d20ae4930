// Stand-in for Battlehub.RTEditor.StringEditor (runtime-editor asset): a text field written to the bound member when editing ends.
using TMPro;

namespace Battlehub.RTEditor
{
    public class StringEditor : PropertyEditor<string>
    {
        public TMP_InputField m_input;

        protected override void Subscribe()
        {
            if (m_input != null)
            {
                m_input.onEndEdit.RemoveListener(OnEndEdit);
                m_input.onEndEdit.AddListener(OnEndEdit);
            }
        }

        protected override void SetInputField(string value)
        {
            if (m_input != null)
            {
                m_input.text = value;
            }
        }

        protected virtual void OnEndEdit(string text)
        {
            EndEdit(text);
        }
    }
}
