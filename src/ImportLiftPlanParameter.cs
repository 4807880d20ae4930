using Sirenix.OdinInspector;
using static BackendUIModel;
/// <summary>
/// Import lift plan page: whose plans are listed (recent or all, this user or another), which
/// plan is chosen and which parts of it are imported. An empty errorMessage means the import can
/// go ahead.
/// </summary>
public class ImportLiftPlanParameter : AbstractParameter
{
    public TextModel userText = new TextModel();
    public DropDownListModel userList = new DropDownListModel();
    public bool recentLP;
    public bool allLP;
    public DropDownListModel lpList = new DropDownListModel();

    public bool jobsite;
    public bool loadAndRigging;
    public bool allCranesLoadRigging;
    public bool entireLP;

    public string errorMessage;
}
