/*
 * Video snapshot payload with a snapshot drop-down, an increment count and current step,
 * drop-downs for increments and frame time, and start, target and increment snapshot models.
 */
using static BackendUIModel;
using Sirenix.OdinInspector;
public class VideoSnapShotParameter : AbstractParameter
{
    public DropDownListModel loadSnapShot = new DropDownListModel();
    public int numberOfIncrements;
    public int currentIncrement;
    public DropDownListModel increments = new DropDownListModel();
    public DropDownListModel frameTime = new DropDownListModel();
    public SnapShotModel startSnapShot = new SnapShotModel();
    public SnapShotModel targetSnapShot = new SnapShotModel();
    public SnapShotModel incrementSnapShot = new SnapShotModel();
}
