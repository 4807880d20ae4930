namespace Battlehub.RTEditor
{
    /// <summary>
    /// A ground pressure held in pounds per square foot, shown in kilopascals when metric.
    /// </summary>
    public class PsfKpaFloatEditor : CustomFloatEditor
    {
        protected override float MetricFactor => 0.04788026f;
        protected override string ImperialUnits => " psf";
        protected override string MetricUnits => " kPa";
    }
}
