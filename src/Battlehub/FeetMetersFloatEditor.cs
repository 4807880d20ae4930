using Battlehub.RTEditor;

namespace Battlehub
{
    /// <summary>
    /// A length held in feet, shown in metres when metric.
    /// </summary>
    public class FeetMetersFloatEditor : CustomFloatEditor
    {
        protected override float MetricFactor => ExtensionMethods.METERS_PER_FOOT;
        protected override string ImperialUnits => " ft";
        protected override string MetricUnits => " m";
    }
}
