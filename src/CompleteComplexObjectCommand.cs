/*
 * Outside Rigging Designer, finds a complex object by ID, checks it for the crane search cube, and
 * merges its children. It then refreshes its dimension lines when it has a data display.
 */
using System.Collections.Generic;
using UnityEngine;

public class CompleteComplexObjectCommand : AbstractCommand
{
    //----------------------------------------
    // Private Attributes
    //----------------------------------------

    private CompleteComplexObjectParameter mComplexParam;
    private GameObject mComplexObject;


    //----------------------------------------
    // Properties
    //----------------------------------------
    #region Properties

    #endregion Properties

    //----------------------------------------
    // Public Methods
    //----------------------------------------
    #region PublicMethods

    //constructor
    public CompleteComplexObjectCommand(AbstractParameter aParam): base(aParam)
    {
        mComplexParam = aParam as CompleteComplexObjectParameter;
    }


    public override void Execute()
    {
        base.Execute();

        // In Rigging Designer the command does nothing.
        if(IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp != SubApps._RiggingDesigner)
        {
            //find complex object
            mComplexObject = Jobsite.Instance.FindGameObjectInJobSite(mComplexParam.ID.ToString());

            if (mComplexObject != null)
            {
                // Merging relies on this component being present on the found object.
                ComplexObjectLogic logic = mComplexObject.GetComponent<ComplexObjectLogic>();

                //flag to see if this is the crane search cube
                CheckForSearchCrane(logic);

                //merge its childs
                logic.MergeChilds();

                //update the dimensions we have
                if(mComplexObject.TryGetComponent(out ObjectDataDisplay displayController))
                {
                    displayController.UpdateDimensionLines();
                }
            }
        }


    }

    #endregion PublicMethods

    //----------------------------------------
    // Private Methods
    //----------------------------------------
    #region PrivateMethods

        private void CheckForSearchCrane(ComplexObjectLogic logic)
        {
            // Identifies the search cube by its description text and collects the world positions
            // of its sphere children into a local list. Null logic is skipped.
            string searchCubeName = "Crane Search Parameters";
            
            if (logic != null && logic.Settings.Description == searchCubeName)
            {
                List<Vector3> corners = new List<Vector3>();
                //loop through for its sphere children
                foreach (Transform child in mComplexObject.transform)
                {
                    if (child.gameObject.GetComponent<SphereObjectLogic>() != null)
                    {
                        corners.Add(child.position);
                    }
                }
            }
        }

    #endregion PrivateMethods


}
