/// <summary>
/// Holds no state or behavior, and constructing it does nothing.
/// </summary>
public class GetCommandsFromFileCommand
{
    public GetCommandsFromFileCommand()
    {
    }
}
