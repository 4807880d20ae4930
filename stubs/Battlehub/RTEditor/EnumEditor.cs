// Stand-in for Battlehub.RTEditor.EnumEditor (runtime-editor asset): a dropdown of the bound enum's names; choosing one writes that value to the member.
using System;
using System.Linq;
using System.Reflection;
using TMPro;

namespace Battlehub.RTEditor
{
    public class EnumEditor : PropertyEditor<Enum>
    {
        public TMP_Dropdown m_input;

        private Type m_enumType;
        private Array m_values;

        public override void Init(object target, MemberInfo memberInfo, string label = null, bool enableUndo = false)
        {
            PropertyInfo property = memberInfo as PropertyInfo;
            FieldInfo field = memberInfo as FieldInfo;
            m_enumType = property != null ? property.PropertyType : field != null ? field.FieldType : null;
            m_values = m_enumType != null && m_enumType.IsEnum ? Enum.GetValues(m_enumType) : new object[0];
            if (m_input != null && m_values.Length > 0)
            {
                m_input.ClearOptions();
                m_input.AddOptions(Enum.GetNames(m_enumType).ToList());
            }
            base.Init(target, memberInfo, label, enableUndo);
        }

        // Chooses the option at that index, as a pick in the dropdown does.
        public void SetInputValue(int index)
        {
            if (m_input != null)
            {
                m_input.value = index;
            }
        }

        protected override void Subscribe()
        {
            if (m_input != null)
            {
                m_input.onValueChanged.RemoveListener(OnValueChanged);
                m_input.onValueChanged.AddListener(OnValueChanged);
            }
        }

        protected override void SetInputField(Enum value)
        {
            if (m_input != null && value != null)
            {
                m_input.value = Array.IndexOf(m_values, value);
            }
        }

        private void OnValueChanged(int index)
        {
            if (index >= 0 && index < m_values.Length)
            {
                EndEdit((Enum)m_values.GetValue(index));
            }
        }
    }
}
