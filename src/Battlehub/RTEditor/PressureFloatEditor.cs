namespace Battlehub.RTEditor
{
    /// <summary>
    /// A pressure held in pounds per square inch, shown in kilopascals when metric.
    /// </summary>
    public class PressureFloatEditor : CustomFloatEditor
    {
        protected override float MetricFactor => 6.894757f;
        protected override string ImperialUnits => " psi";
        protected override string MetricUnits => " kPa";
    }
}
