/*
 * Starts the scene reset in the constructor using the parameter's player ID; Execute only runs the
 * base step.
 */
using UnityEngine;

public class ResetSceneCommand : AbstractCommand
{
    public ResetSceneCommand(AbstractParameter aParam) : base(aParam)
    {
        ResetSceneParameter reset = mParameters as ResetSceneParameter;
        IXTELIXSingleton<IXTELIXSceneManager>.Instance.StartSceneReset(reset.UnityPlayerID);
    }

    public override void Execute()
    {
        base.Execute();
        AbstractParameter parameter = mParameters;
    }
}
