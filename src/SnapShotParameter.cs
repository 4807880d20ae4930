/*
 * Snapshot payload with drop-downs for loading and deleting, a new snapshot name, and create,
 * delete and load flags.
 */
using static BackendUIModel;
using Sirenix.OdinInspector;
public class SnapShotParameter : AbstractParameter
{
    public DropDownListModel loadSnapShot = new DropDownListModel();
    public DropDownListModel deleteSnapShot = new DropDownListModel();
    public string newSnapShotName;
    public bool create;
    public bool delete;
    public bool load;
}
