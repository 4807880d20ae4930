/*
 * Keeps its parameter as a CraneConfigsParameter; Execute does only the base command's work.
 */
using Crane;
using UnityEngine;

public class CraneConfigsCommand : AbstractCommand
{
    CraneConfigsParameter param;
    public CraneConfigsCommand(AbstractParameter aParam) : base(aParam)
    {
        param = mParameters as CraneConfigsParameter;
    }

    public override void Execute()
    {
        base.Execute();
    }
}
