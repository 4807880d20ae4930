using Sirenix.OdinInspector;
using static BackendUIModel;
/// <summary>
/// The images that can be put on the selected object or load, and which one is on it.
/// </summary>
public class ObjectImageParameter : AbstractParameter
{
    public DropDownListModel imageList = new DropDownListModel();
}
