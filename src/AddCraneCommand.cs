using UnityEngine;
using TalraRix;
using System;

/// <summary>
/// Represents the add Crane command that creates a crane object in the jobsite from CraneParameters.
/// </summary>
public class AddCraneCommand : AbstractCommand
{
    CraneParameters mCraneParam;
    GameObject mAddedCrane;

    public static event Action<GameObject> CraneAdded;

    public AddCraneCommand(AbstractParameter aParams) : base(aParams)
    {
        mCraneParam = aParams as CraneParameters;
    }

    public override void Execute()
    {
        base.Execute();
        // The crane is parented under the jobsite object named "Jobsite".
        GameObject world = Jobsite.Instance.FindGameObjectInJobSite("Jobsite");

        // The crane object is named by its ID so other code can find it by name.
        mAddedCrane = new GameObject(mCraneParam.ID);
        mAddedCrane.tag = "Crane";
        mAddedCrane.transform.SetParent(world.transform);

        CraneLogic craneLogic = mAddedCrane.AddComponent<CraneLogic>();
        craneLogic.Settings = mCraneParam;

        // Subscribers receive the crane after CraneLogic holds its settings.
        CraneAdded?.Invoke(mAddedCrane);
    }
}
