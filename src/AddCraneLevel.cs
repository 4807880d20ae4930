/*
 * Creates a crane level object under a named parent, but only when that parent or one of its
 * ancestors carries CraneLogic. The level is named from the crane and level number, tagged, given
 * a CranePartLogic holding the parameters, and announced through a static event.
 */
using UnityEngine;
using TalraRix;
using System;

/// <summary>
/// Represents the add Crane Level command that creates a crane level object from CraneLevelParameters.
/// </summary>
public class AddCraneLevel : AbstractCommand
{
    CraneLevelParameters mCraneParam;
    GameObject mAddedCraneLevel;
    public static event Action<GameObject, CraneLevelParameters> CraneLevelAdded;

    public AddCraneLevel(AbstractParameter aParam) : base(aParam)
    {
        mCraneParam = aParam as CraneLevelParameters;

    }

    public override void Execute()
    {
        base.Execute();

        // A parent that is not found comes back null, and GetCrane then returns null, so the level
        // is not built.
        GameObject parent = Jobsite.Instance.FindGameObjectInJobSite(mCraneParam.Parent);
        GameObject crane = GetCrane(parent);
        if (crane == null)
        {
            Debug.LogError("A crane level was added to something that is not a crane.");
            return;
        }

        // A crane named C1 with level 2 gives C1_L2.
        mAddedCraneLevel = new GameObject(crane.name + "_L" + mCraneParam.Level);
        mAddedCraneLevel.transform.SetParent(parent.transform);

        CranePartLogic cpl = mAddedCraneLevel.AddComponent<CranePartLogic>();
        cpl.SetParameter(mCraneParam);

        mAddedCraneLevel.tag = "CraneLevel";

        CraneLevelAdded?.Invoke(mAddedCraneLevel, mCraneParam);
    }


    /// <summary>
    /// Walks up the transform chain and returns the first object with CraneLogic, or null at the
    /// root.
    /// </summary>
    GameObject GetCrane(GameObject aParent)
    {
        if (aParent == null)
        {
            return null;
        }

        if(aParent.GetComponent<CraneLogic>() != null)
        {
            return aParent;
        }
        if (aParent.transform.parent == null)
        {
            return null;
        }
        return GetCrane(aParent.transform.parent.gameObject);
    }
}
