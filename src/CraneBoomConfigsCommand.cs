/*
 * Keeps its parameter as a CraneBoomConfigsParameter; Execute does only the base command's work.
 */
using Crane;
using UnityEngine;

public class CraneBoomConfigsCommand : AbstractCommand
{
    CraneBoomConfigsParameter param;
    public CraneBoomConfigsCommand(AbstractParameter aParam) : base(aParam)
    {
        param = mParameters as CraneBoomConfigsParameter;
    }

    public override void Execute()
    {
        base.Execute();
    }
}
