// Stand-in for Battlehub.RTEditor.BoolEditor (runtime-editor asset): a toggle; turning it writes the bound member; showing the member's value sets the toggle without raising its event.
using UnityEngine.UI;

namespace Battlehub.RTEditor
{
    public class BoolEditor : PropertyEditor<bool>
    {
        public Toggle m_input;

        public bool interactable
        {
            get { return m_input != null && m_input.interactable; }
            set
            {
                if (m_input != null)
                {
                    m_input.interactable = value;
                }
            }
        }

        protected override void Subscribe()
        {
            if (m_input != null)
            {
                m_input.onValueChanged.RemoveListener(EndEdit);
                m_input.onValueChanged.AddListener(EndEdit);
            }
        }

        protected override void SetInputField(bool value)
        {
            if (m_input != null)
            {
                m_input.SetIsOnWithoutNotify(value);
            }
        }
    }
}
