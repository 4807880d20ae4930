using Sirenix.OdinInspector;
using static BackendUIModel;
/// <summary>
/// Import rigging page: whose rigging plans are listed and which one is chosen. An empty
/// errorMessage means the import can go ahead.
/// </summary>
public class ImportRiggingParameter : AbstractParameter
{
    public TextModel userText = new TextModel();
    public DropDownListModel userList = new DropDownListModel();
    public bool recentRigging;
    public DropDownListModel riggingList = new DropDownListModel();

    public string errorMessage;
}
