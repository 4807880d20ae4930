namespace Battlehub.RTEditor
{
    /// <summary>
    /// A speed held in miles per hour, shown in kilometres per hour when metric.
    /// </summary>
    public class MphKphFloatEditor : CustomFloatEditor
    {
        protected override float MetricFactor => 1.609344f;
        protected override string ImperialUnits => " mph";
        protected override string MetricUnits => " km/h";
    }
}
