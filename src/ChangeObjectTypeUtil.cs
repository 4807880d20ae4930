/*
 * Switches a scene object between shape types in place. ChangeShape first restores the mesh
 * components a Custom object lacks and strips any tilt-up panel component. It then either copies
 * mesh and collider from a temporary Unity primitive, which is destroyed afterwards, or hands the
 * object to CreateBeam, CreateLattice or CreatePanel. Those reset its transform and attach the
 * matching CrppObj component with default sizes. The static size vectors and loadMat are shared
 * state that these methods read.
 */
using TMPro;
using UnityEngine;

public static class ChangeObjectTypeUtil
{
	/// <summary>
	/// Material given to the renderer as its only material when an object leaves the Custom shape;
	/// ChangeShape uses whatever value is set here at that moment.
	/// </summary>
	public static Material loadMat;
	public static Vector3 panelDefaultSize = new(6.096f, 0.229f, 4.572f);
	public static Vector3 beamDefaultSize = new(3.658f, 0.457f, 0.305f);
	public static Vector3 latticeDefaultSize = new (15, 5, 5);
	
	/// <summary>
	/// Target size for a new lattice section; CreateLattice divides it by latticeDefaultSize on
	/// each axis to get the transform scale.
	/// </summary>
	public static Vector3 latticeStartSize = new Vector3(4.572f, 1.524f, 1.524f);

	public static void ChangeShape(GameObject SelectedObj, PossibleShapes newMode)
	{
		GameObject ShapeObj = null;
		ObjectDataDisplay ODD = SelectedObj.GetComponent<ObjectDataDisplay>();
		BasicObjectLogic BOL = SelectedObj.GetComponent<BasicObjectLogic>();
		//If the old Shape is custom and the new one is not. we need to give some things "sea legs"


		if (BOL.MyShape == PossibleShapes.Custom && newMode != PossibleShapes.Custom)
		{
			if (SelectedObj.GetComponent<MeshFilter>() == null)
			{
				MeshFilter MF = SelectedObj.AddComponent<MeshFilter>();
			}
			else
			{
				MeshFilter MF = SelectedObj.GetComponent<MeshFilter>();
			}

			if (SelectedObj.GetComponent<MeshCollider>() == null)
			{
				SelectedObj.AddComponent<MeshCollider>();
			}
			else
			{
				SelectedObj.GetComponent<MeshCollider>();
			}

			MeshRenderer MR = SelectedObj.GetComponent<MeshRenderer>() == null ? SelectedObj.AddComponent<MeshRenderer>() : SelectedObj.GetComponent<MeshRenderer>();

			MR.materials = new Material[] { loadMat };

			Utilities.DestroyChildren(SelectedObj);
		}

		// The panel component is removed whatever the new shape is, including TiltUpPanel itself,
		// in which case CreatePanel adds a fresh one below.
		if (BOL.MyShape == PossibleShapes.TiltUpPanel)
		{
			var script = SelectedObj.GetComponent<CrppObj_TiltUpPanel>();
			if (null != script)
			{
				Object.Destroy(script);
			}
		}

		switch (newMode)
		{
			// The primitive cases all set the scale to 1.524 on each axis and copy the mesh and
			// collider of a throwaway primitive onto the object; only the rotation differs between
			// them.
			case PossibleShapes.Box:
				ShapeObj = GameObject.CreatePrimitive(PrimitiveType.Cube);
				SelectedObj.transform.localEulerAngles = Vector3.zero;
				SelectedObj.transform.localScale = new Vector3(1.524f, 1.524f, 1.524f);
				Utilities.ApplyMeshDataAndCollider(SelectedObj, ShapeObj);
				break;
			case PossibleShapes.ZCylinder:
				ShapeObj = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
				// Unity's cylinder primitive runs along its Y axis; turning 90 degrees about X
				// lays it along Z.
				SelectedObj.transform.localEulerAngles = new Vector3(90, 0, 0);
				SelectedObj.transform.localScale = new Vector3(1.524f, 1.524f, 1.524f);
				Utilities.ApplyMeshDataAndCollider(SelectedObj, ShapeObj);
				break;
			case PossibleShapes.Cylinder:
				ShapeObj = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
				SelectedObj.transform.localEulerAngles = Vector3.zero;
				SelectedObj.transform.localScale = new Vector3(1.524f, 1.524f, 1.524f);
				Utilities.ApplyMeshDataAndCollider(SelectedObj, ShapeObj);
				break;
			case PossibleShapes.Sphere:
				ShapeObj = GameObject.CreatePrimitive(PrimitiveType.Sphere);
				SelectedObj.transform.localEulerAngles = Vector3.zero;
				SelectedObj.transform.localScale = new Vector3(1.524f, 1.524f, 1.524f);
				Utilities.ApplyMeshDataAndCollider(SelectedObj, ShapeObj);
				break;
			case PossibleShapes.Beam:
				CreateBeam(SelectedObj);
				break;
			case PossibleShapes.LatticeSection:
				CreateLattice(SelectedObj);
				break;
			case PossibleShapes.TiltUpPanel:
				CreatePanel(SelectedObj);
				break;
			case PossibleShapes.Custom:

				// Custom returns before the cleanup below, leaving the object's current components
				// as they are.
				return;
		}

		// The beam, lattice and panel cases leave ShapeObj null, so only the primitive cases have
		// a temporary object here.
		Utilities.DestroyObject(ShapeObj);
	}

	/// <summary>
	/// Unlike CreateBeam, the panel size goes through ToFeet before UpdateSize, and Exists is not
	/// set here.
	/// </summary>
	public static void CreatePanel(GameObject SelectedObj)
    {
		SelectedObj.transform.localScale = Vector3.one;
		SelectedObj.transform.localEulerAngles = Vector3.zero;
		CrppObj_TiltUpPanel script1 = SelectedObj.AddComponent<CrppObj_TiltUpPanel>();
		script1.Parent = Jobsite.Instance.transform;
		script1.UpdateSize(panelDefaultSize.ToFeet());
	}

	public static void CreateBeam(GameObject SelectedObj)
	{
		SelectedObj.transform.localScale = Vector3.one;
		SelectedObj.transform.localEulerAngles = Vector3.zero;
		CrppObj_Beam script1 = SelectedObj.AddComponent<CrppObj_Beam>();
		script1.Parent = Jobsite.Instance.transform;
		script1.Exists = true;
		script1.UpdateSize(beamDefaultSize);
	}

	public static void CreateLattice(GameObject SelectedObj)
	{
		SelectedObj.transform.localScale = Vector3.one;
		SelectedObj.transform.localEulerAngles = Vector3.zero;
		CrppObj_LatticeSection script1 = SelectedObj.AddComponent<CrppObj_LatticeSection>();
		script1.XisCenter = true;
		script1.Exists = true;
		// Specific to lattice
		float newLatticeSectionLength = latticeDefaultSize.x;
		float newLatticeSectionHeight = latticeDefaultSize.z;
		float newTubeDiameter = latticeDefaultSize.y;
		float newLatticeSectionWidth = latticeDefaultSize.z;
		float newTubeDiameter2 = latticeDefaultSize.y;

		script1.UpdateSize(newLatticeSectionLength, newLatticeSectionHeight, newTubeDiameter, newLatticeSectionWidth,
				newTubeDiameter2);

		Vector3 newSize = latticeStartSize;
		// The section is built at the default size and then shrunk by scale: 4.572/15, 1.524/5 and
		// 1.524/5 each give 0.3048, so the scale is uniform.
		Vector3 scale =
		new Vector3(newSize.x / latticeDefaultSize.x, newSize.y / latticeDefaultSize.y, newSize.z / latticeDefaultSize.z);
		SelectedObj.transform.localScale = scale;
	}
}
