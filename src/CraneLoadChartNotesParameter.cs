/// <summary>
/// Declares no members of its own; it carries only what AbstractParameter supplies.
/// </summary>
public class CraneLoadChartNotesParameter : AbstractParameter
{

}
