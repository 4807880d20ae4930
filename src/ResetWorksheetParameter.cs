/// <summary>
/// Payload whose only content is the integer reset value.
/// </summary>
public class ResetWorksheetParameter : AbstractParameter
{
    public int reset;
}
