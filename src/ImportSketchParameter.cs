using Sirenix.OdinInspector;
using static BackendUIModel;
/// <summary>
/// Import sketchpad plan page: whose sketches are listed, which one is chosen and which parts of
/// it are imported.
/// </summary>
public class ImportSketchParameter : AbstractParameter
{
    public TextModel userText = new TextModel();
    public DropDownListModel userList = new DropDownListModel();
    public bool recentSketch;
    public DropDownListModel sketchList = new DropDownListModel();

    public bool jobsite;
    public bool craneLoadLocationForSearch;
    public bool craneLocation;
    public bool loadLocation;
    public bool loadDimensions;
}
