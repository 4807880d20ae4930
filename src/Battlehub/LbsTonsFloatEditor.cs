using Battlehub.RTEditor;

namespace Battlehub
{
    /// <summary>
    /// A weight held in pounds, shown in tons when metric.
    /// </summary>
    public class LbsTonsFloatEditor : CustomFloatEditor
    {
        protected override float MetricFactor => 1f / ExtensionMethods.LBS_PER_TON;
        protected override string ImperialUnits => " lbs";
        protected override string MetricUnits => " t";
    }
}
