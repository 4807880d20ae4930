/*
 * Selects a jobsite object by ID. Execute returns early while more than one object is selected.
 * For ID "0" it clears the selection and the data panel, but only when no crane component is being
 * edited. For any other ID it passes DelayExecution and a condition built on ReadyForSelection to
 * FunctionDelayer. DelayExecution runs the base command and then hands the cached object to the
 * event controller. mNewSelection keeps the lookup result between checks.
 */
using UnityEngine;

public class SelectObjectCommand : AbstractCommand
{
    private SelectObjectParameter mSettings;
    private GameObject mNewSelection;
    private GameObject mLastSelection;

    public SelectObjectCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as SelectObjectParameter;
    }

    public override void Execute()
    {
        if (IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects.Count > 1)
        {
            return;
        }

        // The "0" path never calls base.Execute.
        if (mSettings.ID == "0")
        {
            // Assumes an EditCraneManager exists; FindObjectOfType returns null otherwise.
            var craneManager = GameObject.FindObjectOfType<EditCraneManager>();
            if (craneManager.activeCraneComponent == EditCraneManager.CraneComponent.NONE)
            {
                IXTELIXSingleton<A1ABHEventController>.Instance.SelectObjectFromWeb(null);
                IXTELIXSingleton<A1ABHEventController>.Instance.UpdateObjectDataDisplayPanel(null);
            }
        }
        else
        {
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntil(DelayExecution, () => !ReadyForSelection());
        }
    }

    void DelayExecution()
    {
        base.Execute();

        IXTELIXSingleton<A1ABHEventController>.Instance.SelectObjectFromWeb(mNewSelection);
    }

    public bool ReadyForSelection()
    {
        // Find our new selection
        if (mNewSelection == null)
        {
            // Once found, the object is cached, so later checks skip the jobsite search.
            mNewSelection = Jobsite.Instance.FindGameObjectInJobSite("" + mSettings.ID);
        }

        if (mNewSelection != null)
        {
            var displayObject = mNewSelection.GetComponent<ObjectDataDisplay>();
            // Ready only when the object has an ObjectDataDisplay whose CurrentObjectLogic is
            // already set.
            if (displayObject != null && displayObject.CurrentObjectLogic != null)
            {
                return true;
            }
        }
        else if (mSettings.ID == "0")
        {
            // Reached only when no object was found and the ID is "0".
            return true;
        }

        return false;
    }
}
