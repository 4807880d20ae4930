/// <summary>
/// Execute only copies its parameter into a local and does nothing else.
/// </summary>
public class RequestNotificationCommand : AbstractCommand
{
    public RequestNotificationCommand(AbstractParameter aParam) : base(aParam)
    {

    }

    public override void Execute()
    {
        AbstractParameter parameter = mParameters;
    }
}
