/// <summary>
/// Names a crane by CraneID and gives a boom mode's code and description.
/// </summary>
public class AddBoomModeParameter : AbstractParameter
{
  public string CraneID;
  public string Code;
  public string Description;
}
