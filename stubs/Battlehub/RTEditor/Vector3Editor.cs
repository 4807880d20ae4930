// Stand-in for Battlehub.RTEditor.Vector3Editor (runtime-editor asset): three number fields; the component edited is written to the bound vector member.
using System.Globalization;
using TMPro;
using UnityEngine;

namespace Battlehub.RTEditor
{
    public class Vector3Editor : PropertyEditor<Vector3>
    {
        public TMP_InputField m_xInput;
        public TMP_InputField m_yInput;
        public TMP_InputField m_zInput;

        protected override void Subscribe()
        {
            Subscribe(m_xInput, OnEndEditX);
            Subscribe(m_yInput, OnEndEditY);
            Subscribe(m_zInput, OnEndEditZ);
        }

        private static void Subscribe(TMP_InputField input, UnityEngine.Events.UnityAction<string> action)
        {
            if (input != null)
            {
                input.onEndEdit.RemoveListener(action);
                input.onEndEdit.AddListener(action);
            }
        }

        protected override void SetInputField(Vector3 value)
        {
            Show(m_xInput, value.x);
            Show(m_yInput, value.y);
            Show(m_zInput, value.z);
        }

        private static void Show(TMP_InputField input, float value)
        {
            if (input != null)
            {
                input.text = value.ToString(CultureInfo.InvariantCulture);
            }
        }

        private void OnEndEditX(string text) { OnEndEdit(text, 0); }
        private void OnEndEditY(string text) { OnEndEdit(text, 1); }
        private void OnEndEditZ(string text) { OnEndEdit(text, 2); }

        // Text that is not a number leaves the member as it was and shows its value again.
        private void OnEndEdit(string text, int axis)
        {
            float number;
            if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                Reload();
                return;
            }
            Vector3 value = GetValue();
            value[axis] = number;
            EndEdit(value);
        }
    }
}
