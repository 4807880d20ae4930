/*
 * Keeps its parameter as a CraneWeightsParameter; Execute does only the base command's work.
 */
using Crane;
using UnityEngine;

public class CraneWeightsCommand : AbstractCommand
{
    CraneWeightsParameter param;
    public CraneWeightsCommand(AbstractParameter aParam) : base(aParam)
    {
        param = mParameters as CraneWeightsParameter;
    }

    public override void Execute()
    {
        base.Execute();
    }
}
