/*
 * Third search setup page. It holds flags picking which cranes to search, drop-downs for crane
 * group, make and branch, and a tonnage range. It also holds crane and chart type filters, a chart
 * capacity percentage, and whether to find one or several results per crane.
 */
using static BackendUIModel;
using Sirenix.OdinInspector;
public class SearchSetupPg3PanelParameter : AbstractParameter
{
    /// <summary>
    /// These scopes are five separate bools, so this class does not force exactly one of them to be
    /// set.
    /// </summary>
    public bool allMyCranes;
    public bool allMyCranesInOneCraneGroup;
    public bool allCranesFromManufacturer;
    public bool allCranesIDrabeNoBranch;
    public bool specificCranes;
    public DropDownListModel craneGroups = new DropDownListModel();
    public DropDownListModel craneMakes = new DropDownListModel();
    public DropDownListModel craneBranches = new DropDownListModel();
    public float minTonnage;
    public float maxTonnage;
    public bool searchTelescopicCranes;
    public bool searchLatticeCranes;
    public bool searchChartsOnTires;
    public bool searchChartsOnOutriggers;
    public bool searchChartsOnCrawlers;
    public bool searchJibCharts;
    public bool searchRestrictedRangeCharts;
    public int percentOfChartCap;
    /// <summary>
    /// These are two independent bools, so both or neither can be true.
    /// </summary>
    public bool findFirstResultForEachCrane;
    public bool findMultipleResultsPerCrane;
}
