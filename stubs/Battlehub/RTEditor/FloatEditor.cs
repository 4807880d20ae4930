// Stand-in for Battlehub.RTEditor.FloatEditor (runtime-editor asset): a number field; the text entered is parsed and written to the bound member when editing ends.
using System.Globalization;
using TMPro;

namespace Battlehub.RTEditor
{
    public class FloatEditor : PropertyEditor<float>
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

        protected override void SetInputField(float value)
        {
            if (m_input != null)
            {
                m_input.text = value.ToString(CultureInfo.InvariantCulture);
            }
        }

        // Text that is not a number leaves the member as it was and shows its value again.
        protected virtual void OnEndEdit(string text)
        {
            float value;
            if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                EndEdit(value);
            }
            else
            {
                Reload();
            }
        }
    }
}
