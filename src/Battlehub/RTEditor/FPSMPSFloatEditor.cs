namespace Battlehub.RTEditor
{
    /// <summary>
    /// A speed held in feet per second, shown in metres per second when metric.
    /// </summary>
    public class FPSMPSFloatEditor : CustomFloatEditor
    {
        protected override float MetricFactor => ExtensionMethods.METERS_PER_FOOT;
        protected override string ImperialUnits => " ft/s";
        protected override string MetricUnits => " m/s";
    }
}
