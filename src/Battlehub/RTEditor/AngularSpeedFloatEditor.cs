namespace Battlehub.RTEditor
{
    /// <summary>
    /// A turning speed in degrees per second, the same in both unit systems.
    /// </summary>
    public class AngularSpeedFloatEditor : CustomFloatEditor
    {
        protected override float MetricFactor => 1f;
        protected override string ImperialUnits => "°/s";
        protected override string MetricUnits => "°/s";
    }
}
