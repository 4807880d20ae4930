/*
 * Keeps its parameter as a CraneGraphicsParameter; Execute does only what the base command does.
 */
using UnityEngine;

public class CraneGraphicsCommand : AbstractCommand
{
    CraneGraphicsParameter param;
    public CraneGraphicsCommand(AbstractParameter aParam) : base(aParam)
    {
        param = mParameters as CraneGraphicsParameter;
        
    }

    public override void Execute()
    {
        base.Execute();

    }
}
