/*
 * Wraps an AddBoomConfigParameter; Execute runs the base command, then calls GameObject.Find with
 * the parameter's CraneID.
 */
using Crane;
using UnityEngine;

public class AddBoomConfigCommand : AbstractCommand
{
    AddBoomConfigParameter param;
    public AddBoomConfigCommand(AbstractParameter aParam) : base(aParam)
    {
        param = mParameters as AddBoomConfigParameter;
    }

    public override void Execute()
    {
        base.Execute();

        GameObject.Find(param.CraneID);
    }
}
