namespace Battlehub.RTEditor
{
    /// <summary>
    /// An angle in degrees, the same in both unit systems.
    /// </summary>
    public class AngleFloatEditor : CustomFloatEditor
    {
        protected override float MetricFactor => 1f;
        protected override string ImperialUnits => "°";
        protected override string MetricUnits => "°";
    }
}
