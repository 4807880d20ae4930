/// <summary>
/// One boom configuration: section count, boom length, description, per-section percentages and
/// index.
/// </summary>
public class BoomConfigParameter : AbstractParameter {
  public int numSections;
  public float boomLength;
  public string description;
  public float[] sectionPCT;
  public int index;
}
