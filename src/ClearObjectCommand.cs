/*
 * Clears an object by removing its dimension lines and moving its children into a hidden holder
 * under a shared MasterCleared root. The holder keeps the children, and UnClearObject can move
 * them back and destroy the holder.
 */
using UnityEngine;

public class ClearObjectCommand : AbstractCommand
{
	private const string CLEARED_NAME = "Cleared";

	/// <summary>
	/// Static, so every instance shares it; the index gives holders unique names such as Cleared0
	/// and Cleared1.
	/// </summary>
	private static int mClearedIndex;
	private static Transform mMasterCleared;

	private BaseObjectSettingsParameter mObjectSettings;
	private Transform mDestroyedRef;
	private GameObject mClearedObject;

	//Construction
	public ClearObjectCommand(AbstractParameter aParameters) :base(aParameters)
	{
        // The root is created on first use and registered with the scene manager; later commands
        // reuse it.
        if (mMasterCleared == null)
		{
			GameObject para = new GameObject("MasterCleared");
			mMasterCleared = para.transform;
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.MasterCleared = para;
		}

		mObjectSettings = aParameters as BaseObjectSettingsParameter;
	}

	public override void Execute()
	{
		base.Execute();

        //get our game object
        mClearedObject = Jobsite.Instance.FindGameObjectInJobSite(mObjectSettings.ID.ToString());
        
        //if its null, we weren't able to find it, we're probably applying calls to jobsite
        if (mClearedObject == null)
            mClearedObject = Jobsite.Instance.FindGameObjectInJobSite("Jobsite");

        //remove the dimensions tied to this object
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            IXTELIXSingleton<CustomDimensionsManager>.Instance.DeleteandUpdateUI(mClearedObject.transform);
        }
        else
        {
            CustomDimensionMeasurementDisplay measurementDisplay = mClearedObject.GetComponent<CustomDimensionMeasurementDisplay>();
            if (measurementDisplay != null)
                IXTELIXSingleton<MeasuringToolDimensionsManager>.Instance.RemoveMeasurement(measurementDisplay);
        }

        //clear the object if possible
        ClearObject();
	}

	/// <summary>
	/// Only objects with ComplexObjectLogic have their children moved. The inactive holder is
	/// created in any case, but it is parented under MasterCleared only in that branch.
	/// </summary>
	private void ClearObject()
	{
        string name = CLEARED_NAME + mClearedIndex++;
		GameObject cleared = new GameObject(name);
		cleared.SetActive(false);

		ComplexObjectLogic logic = mClearedObject.GetComponent<ComplexObjectLogic>();

		if (logic != null)
		{
			// Scale and rotation are reset before the children leave.
			logic.gameObject.transform.localScale = Vector3.one;
			logic.gameObject.transform.localRotation = Quaternion.identity;

			mDestroyedRef = cleared.transform;
			mDestroyedRef.parent = mMasterCleared;
			
			//clear
			TransferChildren(mClearedObject.transform, mDestroyedRef);
			// The object is marked as not merged once its children are gone.
			logic.Merged = false;
		}
	}

	private void TransferChildren(Transform aFrom, Transform aTo)
	{
		// Runs backwards because each SetParent removes a child from aFrom and shifts the indices
		// of those after it.
		for (int i = aFrom.childCount - 1; i >= 0; i--)
		{
			aFrom.GetChild(i).SetParent(aTo);
		}
	}

	/// <summary>
	/// Reverses ClearObject: the children return to the cleared object, and the holder is
	/// destroyed.
	/// </summary>
	private void UnClearObject()
	{
		TransferChildren(mDestroyedRef, mClearedObject.transform);
        UnityEngine.Object.Destroy(mDestroyedRef.gameObject);
		mDestroyedRef = null;
	}
}
