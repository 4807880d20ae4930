namespace Battlehub.RTEditor
{
    /// <summary>
    /// A small length held in inches, shown in centimetres when metric.
    /// </summary>
    public class InchCmFloatEditor : CustomFloatEditor
    {
        protected override float MetricFactor => ExtensionMethods.CM_PER_INCH;
        protected override string ImperialUnits => " in";
        protected override string MetricUnits => " cm";
    }
}
