using Sirenix.OdinInspector;
/// <summary>
/// Export page. buttonsEnabled is false when the licence does not allow exports; downloadURL is
/// the file the server made.
/// </summary>
public class ExportPlanParameter : AbstractParameter
{
    public bool buttonsEnabled;
    public bool convertToDXF;
    public string downloadURL;
}
