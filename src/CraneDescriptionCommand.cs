/*
 * Keeps its parameter as a CraneDescriptionParameter; Execute does only what the base command
 * does.
 */
using Crane;

public class CraneDescriptionCommand : AbstractCommand
{
    CraneDescriptionParameter param;
    public CraneDescriptionCommand(AbstractParameter aParam, string paramList) : base(aParam)
    {
        param = mParameters as CraneDescriptionParameter;
    }

    public override void Execute()
    {
        base.Execute();
    }
}
