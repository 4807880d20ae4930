/*
 * Wraps an AddBoomModeParameter; Execute runs the base command, then calls GameObject.Find with
 * the parameter's CraneID.
 */
using Crane;
using UnityEngine;

public class AddBoomModeCommand : AbstractCommand
{
    AddBoomModeParameter param;
    public AddBoomModeCommand(AbstractParameter aParam) : base(aParam)
    {
        param = mParameters as AddBoomModeParameter;
    }

    public override void Execute()
    {
        base.Execute();

        GameObject.Find(param.CraneID);
    }
}
