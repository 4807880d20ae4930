// Stand-in for Battlehub.RTEditor.SystemOfMeasurement (runtime-editor asset): the units the editor's measurement tools show.
namespace Battlehub.RTEditor
{
    public enum SystemOfMeasurement
    {
        Metric,
        Imperial
    }
}
