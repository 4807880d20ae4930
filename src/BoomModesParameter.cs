/// <summary>
/// Holds a crane's boom mode names as a string array.
/// </summary>
public class BoomModesParameter : AbstractParameter {
  public string[] boomModes;
}
