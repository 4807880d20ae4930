/// <summary>
/// Payload with a single string field, Crane.
/// </summary>
public class CraneColorsParameter : AbstractParameter
{
  public string Crane;
}
