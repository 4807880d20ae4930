namespace Battlehub.RTEditor
{
    /// <summary>
    /// A plain number with no units.
    /// </summary>
    public class NoUnitsFloatEditor : CustomFloatEditor
    {
        protected override float MetricFactor => 1f;
        protected override string ImperialUnits => "";
        protected override string MetricUnits => "";
    }
}
