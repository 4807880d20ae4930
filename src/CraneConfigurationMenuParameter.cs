using System.Collections.Generic;
using Sirenix.OdinInspector;
using static BackendUIModel;
/// <summary>
/// Crane configuration page: the filters narrowing the crane's load charts, which chart set is
/// shown, and the matching load charts, each with the file it opens.
/// </summary>
public class CraneConfigurationMenuParameter : AbstractParameter
{
    public ToggleModel primaryLoadChartToggle = new ToggleModel();
    public ToggleModel secondaryLoadChartToggle = new ToggleModel();

    public DropDownListModel craneMakeList = new DropDownListModel();
    public DropDownListModel craneModelList = new DropDownListModel();
    public DropDownListModel boomAngle = new DropDownListModel();
    public DropDownListModel boomLength = new DropDownListModel();
    public DropDownListModel jibLength = new DropDownListModel();
    public DropDownListModel jibOffset = new DropDownListModel();
    public DropDownListModel upperJibLength = new DropDownListModel();
    public DropDownListModel mastLength = new DropDownListModel();

    public List<LoadChartModel> loadChartList = new List<LoadChartModel>();
}
