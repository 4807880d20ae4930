using System.Collections.Generic;
using Sirenix.OdinInspector;
/// <summary>
/// The worksheets of the plan by name, and which one is being edited.
/// </summary>
public class CurrentWorksheetParameter : AbstractParameter
{
    public List<string> worksheetNames = new List<string>();
    public int currentWorksheetIndex;
}
