using System;
using System.Globalization;
using System.Linq;

namespace Battlehub.RTEditor
{
    /// <summary>
    /// Float field for a value the panel keeps in imperial units. It shows the value in the user's
    /// units (converted by MetricFactor when IsMetric) with the units after it, and writes what
    /// the user types back in imperial units. Subclasses give the units.
    /// </summary>
    public class CustomFloatEditor : FloatEditor
    {
        /// <summary>
        /// True while a value the user entered is being written to the panel.
        /// </summary>
        public bool UserInputOccured { get; private set; }

        public bool Interactable
        {
            get { return m_input.interactable; }
            set { m_input.interactable = value; }
        }

        /// <summary>
        /// Metric units per imperial unit.
        /// </summary>
        protected virtual float MetricFactor => 1f;
        protected virtual string ImperialUnits => "";
        protected virtual string MetricUnits => "";

        protected override void SetInputField(float value)
        {
            if (m_input == null)
            {
                return;
            }
            float shown = ExtensionMethods.IsMetric ? value * MetricFactor : value;
            string units = ExtensionMethods.IsMetric ? MetricUnits : ImperialUnits;
            m_input.text = Math.Round(shown, 2).ToString(CultureInfo.InvariantCulture) + units;
        }

        /// <summary>
        /// The units the field shows are dropped before the number is read; text with no number
        /// leaves the value as it was.
        /// </summary>
        protected override void OnEndEdit(string text)
        {
            string number = new string((text ?? "").Where((c, i) => char.IsDigit(c) || c == '.' || (c == '-' && i == 0)).ToArray());
            float value;
            if (!float.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                Reload();
                return;
            }
            UserInputOccured = true;
            try
            {
                EndEdit(ExtensionMethods.IsMetric ? value / MetricFactor : value);
            }
            finally
            {
                UserInputOccured = false;
            }
        }
    }
}
