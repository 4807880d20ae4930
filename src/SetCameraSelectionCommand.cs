/*
 * Defers the base command through FunctionDelayer with a condition built on ReadyForSelection. The
 * check counts as ready as soon as the jobsite holds an object found by the ID. The found object
 * is cached in mNewSelection, so the search stops once it succeeds.
 */
using UnityEngine;

public class SetCameraSelectionCommand : AbstractCommand
{
    private SelectObjectParameter mSettings;
    private GameObject mNewSelection;
    private GameObject mLastSelection;

    public SetCameraSelectionCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as SelectObjectParameter;
    }

    public override void Execute()
    {
        IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntil(DelayExecution, () => !ReadyForSelection());
    }

    void DelayExecution()
    {
        base.Execute();
    }

    public bool ReadyForSelection()
    {
        // Find our new selection
        if (mNewSelection == null)
        {
            // "" + ID turns the ID into the string that FindGameObjectInJobSite expects.
            mNewSelection = Jobsite.Instance.FindGameObjectInJobSite("" + mSettings.ID);
        }

        if (mNewSelection != null)
        {
            return true;
            
        }

        return false;
    }
}
