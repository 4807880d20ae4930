/// <summary>
/// Responsible for signaling and holding parameterized information.
/// </summary>
public class AbstractCommand
{
    /// <summary>
    /// Holder of settings as part of execution.
    /// </summary>
    protected AbstractParameter mParameters;

    /// <summary>
    /// Keeps the parameter untyped. Subclasses cast their own copy, and Parameters returns this
    /// one.
    /// </summary>
    public AbstractCommand(AbstractParameter aParam)
    {
        mParameters = aParam;
    }

    /// <summary>
    /// Get code execution of command.
    /// </summary>
    public virtual void Execute() { }

    /// <summary>
    /// Settings of a command after it is excuted.
    /// </summary>
    public virtual AbstractParameter Parameters { get { return mParameters; } }
}
