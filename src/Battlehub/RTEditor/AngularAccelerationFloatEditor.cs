namespace Battlehub.RTEditor
{
    /// <summary>
    /// A turning acceleration in degrees per second squared, the same in both unit systems.
    /// </summary>
    public class AngularAccelerationFloatEditor : CustomFloatEditor
    {
        protected override float MetricFactor => 1f;
        protected override string ImperialUnits => "°/s²";
        protected override string MetricUnits => "°/s²";
    }
}
