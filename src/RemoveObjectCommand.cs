/*
 * Removes a jobsite object by ID, or a dimension or measurement with that ID. The constructor
 * reads the ID from the parameter and, on first use, creates one shared inactive MasterRemoved
 * holder registered with the scene manager. Execute first looks in the jobsite; a miss falls back
 * to a scene-wide name search for dimensions, and objects tagged CustomDimension are deleted
 * through the dimension managers. Other objects get ObjectDestroyed calls, are moved under
 * MasterRemoved and destroyed, and then ObjectRemoved fires.
 */
using System;
using Battlehub.RTEditor;
using UnityEngine;

/// <summary>
/// Command to remove object
/// Has different behavoir depending on the parameter used
/// </summary>
public class RemoveObjectCommand : AbstractCommand
{
    public static event Action ObjectRemoved;
    private int craneID = -1;
    /// <summary>
    /// This field is static, so every instance shares one holder; it is rebuilt only when the
    /// previous one has been destroyed and compares equal to null.
    /// </summary>
    private static Transform mMasterRemoved;
    private GameObject mRemovedObject;
    private Transform mOldParent;
    private string mObjectId;

    public RemoveObjectCommand(AbstractParameter aParameters) : base(aParameters)
    {
        if (mMasterRemoved == null)
        {
            GameObject masterRemoved = new GameObject("MasterRemoved");
            mMasterRemoved = masterRemoved.transform;
            masterRemoved.SetActive(false);
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.MasterRemoved = masterRemoved;
        }

        craneID = -1;

        if (aParameters is BaseObjectSettingsParameter)
        {
            mObjectId = (aParameters as BaseObjectSettingsParameter).ID.ToString();
        }
        else //It must be a RemoveCraneParameter
        {
            mObjectId = (aParameters as RemoveCraneParameter).ID;
            // Crane IDs carry a "C"; stripping every "C" and parsing the rest gives the number, so
            // "C12" gives 12. Int32.Parse throws if any other non-numeric text remains.
            craneID = Int32.Parse(mObjectId.Replace("C", ""));
        }
    }

    public override void Execute()
    {
        base.Execute();

        mRemovedObject = (Jobsite.Instance).FindGameObjectInJobSite(mObjectId);
        // see if instead it is a measurement and remove it there
        if (mRemovedObject == null)
        {
            GameObject dimensionObj = GameObject.Find(mObjectId);
            if (dimensionObj != null)
            {
                // In the rigging designer, deletion goes through CustomDimensionsManager by ID;
                // other sub-apps need the display component on the found object.
                if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner)
                {
                    IXTELIXSingleton<CustomDimensionsManager>.Instance.DeleteAndUpdateUI(mObjectId);
                }
                else
                {
                    CustomDimensionMeasurementDisplay cdmDisplay = dimensionObj.GetComponent<CustomDimensionMeasurementDisplay>();
                    if (cdmDisplay != null)
                    {
                        IXTELIXSingleton<MeasuringToolDimensionsManager>.Instance.DeleteMeasurement(cdmDisplay);
                    }
                }
            }
            // Returns whether or not a dimension was found, so ObjectRemoved is not raised on this
            // path.
            return;
        }
            
        // see if the one to remove is a custom dimension, if thats the case, remove it and dont send the command
        if (mRemovedObject.tag == "CustomDimension")
        {
            if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner)
            {
                
                IXTELIXSingleton<CustomDimensionsManager>.Instance.DeleteAndUpdateUI(mObjectId);
            }
            else
            {
                CustomDimensionMeasurementDisplay cdmDisplay = mRemovedObject.GetComponent<CustomDimensionMeasurementDisplay>();
                if (cdmDisplay != null)
                {
                    IXTELIXSingleton<MeasuringToolDimensionsManager>.Instance.DeleteMeasurement(cdmDisplay);
                }
            }
            return;
        }

        //trigger object removed event on logic and all child loads
        mRemovedObject.GetComponent<AbstractObjectLogic>().ObjectDestroyed();
        var logics = mRemovedObject.GetComponentsInChildren<AbstractObjectLogic>();
        foreach (var logic in logics)
        {
            logic.ObjectDestroyed();
        }

        mOldParent = mRemovedObject.transform.parent;
        // Reparenting under the inactive holder deactivates the object's hierarchy before it is
        // handed to Utilities.DestroyObject.
        mRemovedObject.transform.SetParent(mMasterRemoved);
        Debug.Log(mRemovedObject.name + " was destroyed");
        Utilities.DestroyObject(mRemovedObject);
        ObjectRemoved?.Invoke();
    }
}
