/*
 * Applies a JSON edit to an existing crane level and propagates it. Execute looks the level up by
 * ID, clones its current parameters, and overwrites only the fields present in the JSON string. It
 * then assigns the result back and flags every descendant object as edited. Finally it refreshes
 * every support line in the scene and raises CraneLevelEdited.
 */
using UnityEngine;

public class EditCraneLevelCommand : AbstractCommand
{
    private CraneLevelParameters mCraneLevelParam;
    private GameObject mCranePart;
    private string mStringParam;

    public static event System.Action<GameObject, CraneLevelParameters> CraneLevelEdited;

    public EditCraneLevelCommand(AbstractParameter aParam, string aStringParam) : base(aParam)
    {
        mStringParam = aStringParam;
        mCraneLevelParam = aParam as CraneLevelParameters;
    }

    public override void Execute()
    {
        mCranePart = Jobsite.Instance.FindGameObjectInJobSite(mCraneLevelParam.ID);
        // An unknown ID logs an error and stops, so nothing is edited and no event fires.
        if (mCranePart == null)
        {
            Debug.LogError("The required crane level does not exist.");
            return;
        }
        CranePartLogic logic = mCranePart.GetComponent<CranePartLogic>();

        // Cloning before PopulateObject leaves the live parameter untouched until SetParameter
        // replaces it, and fields missing from the JSON keep their old values.
        object tempObject = UnityUtils.CloneObject(logic.Parameter);
        JsonUtil.PopulateObject(ref tempObject, mStringParam);
        logic.SetParameter(tempObject as CraneLevelParameters);

        UpdateChildrenRecursive(mCranePart);
        // Every SupportLinesLogic in the scene is refreshed, not only those under this crane part.
        SupportLinesLogic[] lines = Object.FindObjectsOfType<SupportLinesLogic>();
        foreach (SupportLinesLogic line in lines)
        {
            line.UpdateAllLineEnds();
        }

        CraneLevelEdited?.Invoke(mCranePart, mCraneLevelParam);
    }

    /// <summary>
    /// Depth-first walk: descendants are flagged before their parent, and the root object passed in
    /// is never flagged itself.
    /// </summary>
    private void UpdateChildrenRecursive(GameObject aGo)
    {
        Transform parentTransform = aGo.transform;
        int childCount = parentTransform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform child = parentTransform.GetChild(i);
            // The recursion runs before the try, so children of a child lacking
            // AbstractObjectLogic are still visited.
            UpdateChildrenRecursive(child.gameObject);
            try
            {
                child.GetComponent<AbstractObjectLogic>().wasEdited = true;
            }
            catch (System.Exception e)
            {
                // A child without AbstractObjectLogic makes the assignment throw, and the message
                // is logged so the loop continues.
                Debug.Log(e.Message);
            }
        }
    }
}
