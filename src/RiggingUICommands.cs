/*
 * Keeps the parameter as RiggingUIParameters and the raw JSON string beside it; Execute does only
 * the base command's work.
 */
using System.Diagnostics.Contracts;

public class RiggingUICommands : AbstractCommand
{
    private RiggingUIParameters Settings;
    private string mJsonParams;
    public RiggingUICommands(AbstractParameter aNewSettings, string aJsonParams) : base(aNewSettings)
    {
        Settings = aNewSettings as RiggingUIParameters;

        mJsonParams = aJsonParams;
    }

    public override void Execute()
    {
        base.Execute();
    }
}
