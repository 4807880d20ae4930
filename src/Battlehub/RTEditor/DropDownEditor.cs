using System.Collections.Generic;
using TMPro;

namespace Battlehub.RTEditor
{
    /// <summary>
    /// Dropdown bound to an int member of a panel, which holds the index of the chosen option. A
    /// choice the user makes is written to the member.
    /// </summary>
    public class DropDownEditor : PropertyEditor<int>
    {
        public TMP_Dropdown m_input;

        protected override void Subscribe()
        {
            if (m_input != null)
            {
                m_input.onValueChanged.RemoveListener(EndEdit);
                m_input.onValueChanged.AddListener(EndEdit);
            }
        }

        protected override void SetInputField(int value)
        {
            if (m_input != null)
            {
                m_input.value = value;
            }
        }

        public void UpdateOptions(List<string> options)
        {
            m_input.ClearOptions();
            m_input.AddOptions(options);
        }

        /// <summary>
        /// Shows the option at index and writes the index to the bound member, as a value from the
        /// server is kept.
        /// </summary>
        public void LinkedSetInputField(int index)
        {
            if (MemberInfo != null)
            {
                SetValue(index);
            }
            else
            {
                SetInputField(index);
            }
        }

        /// <summary>
        /// The index of the option the dropdown shows, or aNone when it shows none.
        /// </summary>
        public int GetValue(int aNone)
        {
            return m_input != null && m_input.value >= 0 && m_input.value < m_input.options.Count ? m_input.value : aNone;
        }

        public string GetCurrentOption()
        {
            return m_input.options[m_input.value].text;
        }
    }
}
