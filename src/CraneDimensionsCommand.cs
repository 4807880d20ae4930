/// <summary>
/// Keeps its parameter as a CraneDimensionsParameter; Execute does only the base command's work.
/// </summary>
public class CraneDimensionsCommand : AbstractCommand
{
    CraneDimensionsParameter param;
    public CraneDimensionsCommand(AbstractParameter aParam) : base(aParam)
    {
        param = mParameters as CraneDimensionsParameter;
    }

    public override void Execute()
    {
        base.Execute();
    }
}
