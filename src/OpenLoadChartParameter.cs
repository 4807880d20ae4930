using Sirenix.OdinInspector;
/// <summary>
/// The load chart file a crane configuration button opens.
/// </summary>
public class OpenLoadChartParameter : AbstractParameter
{
    public string path;
    public string fileName;
}
