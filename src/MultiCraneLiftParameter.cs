using Sirenix.OdinInspector;
using static BackendUIModel;
/// <summary>
/// Multi-crane lift: up to three cranes, each with its pick point and how it is set; index 0 of a
/// crane list means no crane. The warnings show when the lift mode does not suit the cranes.
/// </summary>
public class MultiCraneLiftParameter : AbstractParameter
{
    public DropDownListModel crane0List = new DropDownListModel();
    public Vector3Model pickPoint0 = new Vector3Model();
    public int setPickPoint0;
    public bool rotateWithBoom;

    public DropDownListModel crane1List = new DropDownListModel();
    public int liftMode1;
    public Vector3Model pickPoint1 = new Vector3Model();
    public int setPickPoint1;

    public DropDownListModel crane2List = new DropDownListModel();
    public int liftMode2;
    public Vector3Model pickPoint2 = new Vector3Model();
    public int setPickPoint2;

    public bool warningXZVisible;
    public bool warningZCylVisible;
}
