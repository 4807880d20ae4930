using System.Collections.Generic;
using Sirenix.OdinInspector;
using static BackendUIModel;
/// <summary>
/// The load chart of the current crane configuration. The first row of data is the header; the
/// deductions are edited on the panel and posted back.
/// </summary>
public class LoadChartParameter : AbstractParameter
{
    public string crane;
    public string boom;
    public string jib;
    public string craneBase;
    public string counterWeight;
    public string restriction;
    public string capacity;
    public string chartID;
    public TextModel secondaryChart = new TextModel();

    public float capacityDeduction;
    public float stowedJibDeduction;
    public InputModelSingle deduction1 = new InputModelSingle();
    public InputModelSingle deduction2 = new InputModelSingle();

    public List<ListOfStringModel> data = new List<ListOfStringModel>();
}
