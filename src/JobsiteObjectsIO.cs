/*
 * Converts jobsite objects between the lift plan's "*** JobsiteObject_n" text sections and objects
 * in the scene. On load, LoadData reads key=value lines into the instance fields and LoadCutouts
 * gathers five-line cutout blocks. Each following "***" header makes CreateObject build
 * shape-specific settings from those fields and run them as an AddObjectCommand. On save,
 * SetupSaveData fills the same fields from a scene object, then Save writes them and SaveCutouts
 * appends a tilt-up panel's cutouts. The fields are shared by both directions and are not reset
 * between objects, so a value one object does not supply keeps the one left by the previous
 * object.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using TalraRix.PLE.Web;
using TalraRix.Flags;

public class JobsiteObjectsIO : LiftPlanIO
{
	/// <summary>
	/// Values for the one object being read or written; LoadData and SetupSaveData set them,
	/// AddObject and Save read them.
	/// </summary>
	bool Exists = true;
	string Shape = null;
	string Name = null;
	string Color = null;
	float X = 0;
	float Y = 0;
	float Z = 0;
	float Length = 0;
	float Width = 0;
	float Depth = 0;
	float RotationX = 0;
	float Rotation = 0;
	float Angle = 0;
	string ImageURL;
	string Folder;
	string Filename;
	int Level = 90;
	int OrientationX = 0;
	int OrientationY = 0;
	int OrientationZ = 1;
	float Size = 0;
	float Radius = 0;
	float BaseDepth = 0;
	float BaseWidth = 0;
	float BaseOffsetX = 0;
	float BaseOffsetY = 0;
	float BaseOffsetZ = 0;
	float TopDepth = 0;
	float TopWidth = 0;
	float TopOffsetX = 0;
	float TopOffsetY = 0;
	float TopOffsetZ = 0;
	float WebThickness = -1;
	float FlangeThickness = -1;
	float MainBarRadius = 0;
	float LatticeBarRadius = 0;
	bool XisCenter = true;
	bool DrawBottom = true;
	float CurCutout = 0;
	/// <summary>
	/// Cutouts gathered by LoadCutouts for the object being read; AddObject copies them into
	/// tilt-up panel settings and CreateObject then empties the list.
	/// </summary>
	List<Cutout> cutouts = new List<Cutout>();
	public override void LoadData(ref string[] sLines, ref int LineNumber)
	{
		// Once the section has been read, later calls do nothing until Reset clears HasRun.
		if (HasRun) return;
		var currLine = sLines[LineNumber].Trim();
		// Only this exact trimmed header starts the section; any other line leaves LineNumber and
		// HasRun as they were. Save writes "  *** JobsiteObject_" plus its index, which after Trim
		// matches here only for index 1.
		if (currLine == "*** JobsiteObject_1")
		{
			// Stops one short of the end so the increment below never indexes past the array. A
			// file that ends without a further "***" header creates its last object after the loop.
			while (LineNumber < sLines.Length - 1)
			{
				LineNumber++;
				currLine = sLines[LineNumber].Trim();
				if (currLine.Contains("***"))
				{
					// A new header closes the object gathered from the lines before it.
					CreateObject();
					// A header of another kind ends the section with LineNumber still on it, so
					// the caller can dispatch that line next.
					if (!currLine.Contains("JobsiteObject")) { HasRun = true; return; }
					continue;
				}
				string varName = LiftPlanIOUtils.VarName(currLine);
				string varValue = LiftPlanIOUtils.VarValue(currLine);
				switch (varName)
				{
					case "Shape": Shape = varValue; break;
					case "Name": Name = varValue; break;
					// bool.Parse and ParseFloat throw on malformed text, and that aborts the rest
					// of the load.
					case "Exists": Exists = bool.Parse(varValue); break;
					case "Color": Color = varValue; break;
					case "X": X = ParseFloat(varValue); break;
					case "Y": Y = ParseFloat(varValue); break;
					case "Z": Z = ParseFloat(varValue); break;
					case "Length": Length = ParseFloat(varValue); break;
					case "Width": Width = ParseFloat(varValue); break;
					case "Depth": Depth = ParseFloat(varValue); break;
					case "Rotation": Rotation = ParseFloat(varValue); break;
					case "Angle": Angle = ParseFloat(varValue); break;

					case "BaseWidth": BaseWidth = ParseFloat(varValue); break;
					case "BaseDepth": BaseDepth = ParseFloat(varValue); break;
					case "TopWidth": TopWidth = ParseFloat(varValue); break;
					case "TopDepth": TopDepth = ParseFloat(varValue); break;
					case "ImageURL": ImageURL = varValue; break;
					case "Filename": Filename = varValue; break;

					case "Size": Size = ParseFloat(varValue); break;
					case "Radius": Radius = ParseFloat(varValue); break;

					case "CurCutout": CurCutout = ParseFloat(varValue); break;
					// LineNumber is still on the CutoutName_1 line here; LoadCutouts consumes the
					// whole run of cutout lines and leaves LineNumber one short of the next line,
					// which the loop's increment then reads.
					case "CutoutName_1": LoadCutouts(ref sLines, ref LineNumber); break;
				}
			}
			CreateObject();
			HasRun = true;
		}
	}

	/// <summary>
	/// Only clears HasRun through the base class; the fields and the cutout list keep their values
	/// into the next load.
	/// </summary>
	public override void Reset()
	{
		base.Reset();
	}

	#region Load
	/// <summary>
	/// Reads consecutive five-line cutout blocks starting at the current line, not the next. For
	/// example, with CutoutName_1 at index i, then CutoutX_1, CutoutY_1, CutoutW_1, CutoutH_1 and a
	/// header at i + 5, one block is read, LineNumber reaches i + 5, the header fails the "Cutout"
	/// test and LineNumber is stepped back to i + 4.
	/// </summary>
	public void LoadCutouts(ref string[] sLines, ref int LineNumber)
	{
		if (HasRun) return;
		while (LineNumber < sLines.Length)
		{
			// Stepping back one lets LoadData's increment land on the line that ended the run
			// instead of skipping it. Save writes CurCutout before the cutout lines; a "CurCutout"
			// line placed after them would also pass this test and be read as another block.
			if (!sLines[LineNumber].Trim().Contains("Cutout"))
			{
				LineNumber--;
				return;
			}

			var newCutout = new Cutout();
			int count = 0;
			// Each block is five lines in the order Save writes them. The tests use case-sensitive
			// Contains, and among CutoutName_n, CutoutX_n, CutoutY_n, CutoutW_n and CutoutH_n each
			// tested text appears only in its own key, so each line sets exactly one field.
			while(count < 5)
			{
				var currLine = sLines[LineNumber].Trim();
				string varName = LiftPlanIOUtils.VarName(currLine);
				string varValue = LiftPlanIOUtils.VarValue(currLine);
				if (varName.Contains("Name"))
					newCutout.Name = varValue;
				if (varName.Contains("X"))
					newCutout.X = ParseFloat(varValue);
				if (varName.Contains("Y"))
					newCutout.Y = ParseFloat(varValue);
				if (varName.Contains("W"))
					newCutout.W = ParseFloat(varValue);
				if (varName.Contains("H"))
					newCutout.H = ParseFloat(varValue);
				count++;
				LineNumber++;
			}
			// Cutouts collect for the current object and are cleared once that object is created.
			cutouts.Add(newCutout);
		}
	}
	#endregion

	#region Create
	/// <summary>
	/// AddObject must run before Clear. Tilt-up panels get a copy of the list made by ToArray, so
	/// clearing afterwards leaves the added object's cutouts intact and starts the next object with
	/// none.
	/// </summary>
	private void CreateObject()
	{
		AddObject();
		cutouts.Clear();
	}

	private void AddObject()
	{
		// Stays the plain base type for Rope, Complex, Load and Text, which neither switch lists,
		// so such objects get only the common settings set below.
		BaseObjectSettingsParameter settings = new BaseObjectSettingsParameter();
		// GetShape turns null or unknown text into Box, so those objects get box settings.
		switch (GetShape(Shape))
		{
			case PossibleShapes.Box:
				settings = new BoxSettingsParameter();
				settings.Type = "Box";
				break;
			case PossibleShapes.ConstrBuilding:
			case PossibleShapes.LatticeSection:
			case PossibleShapes.Beam:
			case PossibleShapes.TiltUpPanel:
				settings = new WidthHeightLengthSettingsParameter();
				settings.Type = "Complex";
				break;
			case PossibleShapes.ZCylinder:
				settings = new ZCylinderSettingsParameter();
				settings.Type = "ZCylinder";
				break;
			case PossibleShapes.Cylinder:
				settings = new CylinderSettingsParameter();
				settings.Type = "Cylinder";
				break;
			case PossibleShapes.Sphere:
				settings = new SphereSettingsParameter();
				settings.Type = "Sphere";
				break;
			case PossibleShapes.Ground:
				settings = new GroundSettingsParameter();
				settings.Type = "Ground";
				break;
			case PossibleShapes.Custom:
				settings = new CustomSettingsParameter();
				settings.Type = "Custom";
				break;
		}

		// A LiftPlanReader must be present in the scene, since its GetUniqueID supplies each
		// object's ID.
		LiftPlanReader lpr = UnityEngine.Object.FindObjectOfType<LiftPlanReader>();
		settings.Parent = "Jobsite";
		// Replaces the Type chosen above: "Building", "Beam", "Lattice Section" and "TiltUpPanel"
		// become "Complex" and other text passes through, so a null Shape leaves Type null on box
		// settings.
		settings.Type = GetJobsiteObjectShapeNameType(Shape);
		settings.ID = lpr.GetUniqueID();
		settings.Description = Name;
		settings.strColor = Color;
		settings.Transparent = false;
		settings.Level = 90;
		settings.X = X;
		settings.Y = Y;
		settings.Z = Z;

		switch (GetShape(Shape))
		{
			case PossibleShapes.Box:
				(settings as BoxSettingsParameter).Length = Length;
				(settings as BoxSettingsParameter).Depth = Depth;
				(settings as BoxSettingsParameter).Width = Width;
				(settings as BoxSettingsParameter).Rotation = Rotation;
				(settings as BoxSettingsParameter).Angle = Angle;
				(settings as BoxSettingsParameter).RotationX = RotationX;
				(settings as BoxSettingsParameter).ShowDepth = false;
				(settings as BoxSettingsParameter).ShowLength = false;
				(settings as BoxSettingsParameter).ShowWidth = false;
				break;
			case PossibleShapes.ConstrBuilding:
				(settings as WidthHeightLengthSettingsParameter).Length = Length;
				(settings as WidthHeightLengthSettingsParameter).Depth = Depth;
				(settings as WidthHeightLengthSettingsParameter).Width = Width;
				(settings as WidthHeightLengthSettingsParameter).Rotation = Rotation;
				(settings as WidthHeightLengthSettingsParameter).Angle = Angle;
				(settings as WidthHeightLengthSettingsParameter).RotationX = RotationX;
				(settings as WidthHeightLengthSettingsParameter).ShowDepth = false;
				(settings as WidthHeightLengthSettingsParameter).ShowLength = false;
				(settings as WidthHeightLengthSettingsParameter).ShowWidth = false;
				(settings as WidthHeightLengthSettingsParameter).SubType = (int)JobsiteComplexTypes.Building;
				settings = settings as WidthHeightLengthSettingsParameter;
				break;
			case PossibleShapes.Beam:
				(settings as WidthHeightLengthSettingsParameter).Length = Length;
				(settings as WidthHeightLengthSettingsParameter).Depth = Depth;
				(settings as WidthHeightLengthSettingsParameter).Width = Width;
				(settings as WidthHeightLengthSettingsParameter).Rotation = Rotation;
				(settings as WidthHeightLengthSettingsParameter).Angle = Angle;
				(settings as WidthHeightLengthSettingsParameter).RotationX = RotationX;
				(settings as WidthHeightLengthSettingsParameter).ShowDepth = false;
				(settings as WidthHeightLengthSettingsParameter).ShowLength = false;
				(settings as WidthHeightLengthSettingsParameter).ShowWidth = false;
				(settings as WidthHeightLengthSettingsParameter).SubType = (int)JobsiteComplexTypes.Beam;
				settings = settings as WidthHeightLengthSettingsParameter;
				break;
			// Lattice sections take depth and width from BaseDepth and BaseWidth instead of Depth
			// and Width; SetupSaveData writes the same measured values into both pairs.
			case PossibleShapes.LatticeSection:
				(settings as WidthHeightLengthSettingsParameter).Length = Length;
				(settings as WidthHeightLengthSettingsParameter).Depth = BaseDepth;
				(settings as WidthHeightLengthSettingsParameter).Width = BaseWidth;
				(settings as WidthHeightLengthSettingsParameter).Rotation = Rotation;
				(settings as WidthHeightLengthSettingsParameter).Angle = Angle;
				(settings as WidthHeightLengthSettingsParameter).RotationX = RotationX;
				(settings as WidthHeightLengthSettingsParameter).ShowDepth = false;
				(settings as WidthHeightLengthSettingsParameter).ShowLength = false;
				(settings as WidthHeightLengthSettingsParameter).ShowWidth = false;
				(settings as WidthHeightLengthSettingsParameter).SubType = (int)JobsiteComplexTypes.LatticeSection;
				settings = settings as WidthHeightLengthSettingsParameter;
				break;
			// Only tilt-up panels receive the cutouts and CurCutout; for any other shape the
			// gathered cutouts are discarded by CreateObject's Clear.
			case PossibleShapes.TiltUpPanel:
				(settings as WidthHeightLengthSettingsParameter).Length = Length;
				(settings as WidthHeightLengthSettingsParameter).Depth = Depth;
				(settings as WidthHeightLengthSettingsParameter).Width = Width;
				(settings as WidthHeightLengthSettingsParameter).Rotation = Rotation;
				(settings as WidthHeightLengthSettingsParameter).Angle = Angle;
				(settings as WidthHeightLengthSettingsParameter).RotationX = RotationX;
				(settings as WidthHeightLengthSettingsParameter).ShowDepth = false;
				(settings as WidthHeightLengthSettingsParameter).ShowLength = false;
				(settings as WidthHeightLengthSettingsParameter).ShowWidth = false;
				(settings as WidthHeightLengthSettingsParameter).SubType = (int)JobsiteComplexTypes.TiltUpPanel;
				(settings as WidthHeightLengthSettingsParameter).Cutouts = cutouts.ToArray();
				(settings as WidthHeightLengthSettingsParameter).CurCutout = CurCutout;
				(settings as WidthHeightLengthSettingsParameter).Cutouts = cutouts.ToArray();
				settings = settings as WidthHeightLengthSettingsParameter;
				break;
			case PossibleShapes.ZCylinder:
				(settings as ZCylinderSettingsParameter).Rotation = Rotation;
				(settings as ZCylinderSettingsParameter).ShowSize = false;
				(settings as ZCylinderSettingsParameter).ShowDiameter = false;
				(settings as ZCylinderSettingsParameter).Size = Size;
				(settings as ZCylinderSettingsParameter).Radius = Radius;
				settings = settings as ZCylinderSettingsParameter;
				break;
			// Cylinder's RotationX is fixed at 0 rather than taken from the field.
			case PossibleShapes.Cylinder:
				(settings as CylinderSettingsParameter).Rotation = Rotation;
				(settings as CylinderSettingsParameter).RotationX = 0;
				(settings as CylinderSettingsParameter).Angle = Angle;
				(settings as CylinderSettingsParameter).ShowSize = false;
				(settings as CylinderSettingsParameter).ShowDiameter = false;
				(settings as CylinderSettingsParameter).Size = Size;
				(settings as CylinderSettingsParameter).Radius = Radius;
				settings = settings as CylinderSettingsParameter;
				break;
			case PossibleShapes.Sphere:
				(settings as SphereSettingsParameter).ShowDiameter = false;
				(settings as SphereSettingsParameter).Radius = Radius;
				settings = settings as SphereSettingsParameter;
				break;
			// The BoxSettingsParameter casts require GroundSettingsParameter to be a
			// BoxSettingsParameter; otherwise as yields null and the first assignment throws. The
			// origin is fixed at 0, X, Y and Z are set again on the ground settings, and ImageURL
			// comes from the file.
			case PossibleShapes.Ground:
				(settings as BoxSettingsParameter).Length = Length;
				(settings as BoxSettingsParameter).Depth = Depth;
				(settings as BoxSettingsParameter).Width = Width;
				(settings as BoxSettingsParameter).Rotation = Rotation;
				(settings as BoxSettingsParameter).Angle = Angle;
				(settings as BoxSettingsParameter).RotationX = RotationX;
				(settings as BoxSettingsParameter).ShowDepth = false;
				(settings as BoxSettingsParameter).ShowLength = false;
				(settings as BoxSettingsParameter).ShowWidth = false;
				(settings as GroundSettingsParameter).OriginX = 0;
				(settings as GroundSettingsParameter).OriginY = 0;
				(settings as GroundSettingsParameter).OriginZ = 0;
				(settings as GroundSettingsParameter).X = X;
				(settings as GroundSettingsParameter).Y = Y;
				(settings as GroundSettingsParameter).Z = Z;
				(settings as GroundSettingsParameter).ImageURL = ImageURL;
				settings = settings as GroundSettingsParameter;
				break;
			// The asset URL is built from Filename, and strColor is set to "#000000", replacing
			// the Color assigned above.
			case PossibleShapes.Custom:
				(settings as CustomSettingsParameter).IsCrane = true;
				(settings as CustomSettingsParameter).Length = Length;
				(settings as CustomSettingsParameter).Depth = Depth;
				(settings as CustomSettingsParameter).Width = Width;
				(settings as CustomSettingsParameter).Rotation = Rotation;
				(settings as CustomSettingsParameter).Angle = Angle;
				(settings as CustomSettingsParameter).RotationX = RotationX;
				(settings as CustomSettingsParameter).ShowDepth = false;
				(settings as CustomSettingsParameter).ShowLength = false;
				(settings as CustomSettingsParameter).ShowWidth = false;
				(settings as CustomSettingsParameter).URL = URILibrary.GetJobsiteObjectsAssetURL(Filename);
				(settings as CustomSettingsParameter).strColor = "#000000";
				(settings as CustomSettingsParameter).Version = -1;
				break;
		}
		// The object enters the scene through the Commander singleton's ExecuteCommand with this
		// command.
		AddObjectCommand command = new AddObjectCommand(settings);
		IXTELIXSingleton<Commander>.Instance.ExecuteCommand(command);
	}
	#endregion

	#region Save
	/// <summary>
	/// SetupSaveData runs first because every line below is written from the fields it fills.
	/// </summary>
	public void Save(BasicObjectLogic basicObjectLogic, int index)
	{
		SetupSaveData(basicObjectLogic);
		WriteLine("  *** JobsiteObject_" + index);
		WriteLine("Shape", Shape);
		WriteLine("Name", Name);
		// SetupSaveData never sets Exists, so this writes True unless a loaded file set it
		// otherwise.
		WriteLine("Exists", Exists);
		WriteLine("Color", Color);
		WriteLine("X", X);
		WriteLine("Y", Y);
		WriteLine("Z", Z);
		WriteLine("Length", Length);
		WriteLine("Width", Width);
		WriteLine("Depth", Depth);
		WriteLine("Rotation", Rotation);
		WriteLine("Angle", Angle);
		WriteLine("BaseWidth", BaseWidth);
		WriteLine("BaseDepth", BaseDepth);
		WriteLine("TopWidth", TopWidth);
		WriteLine("TopDepth", TopDepth);
		WriteLine("ImageURL", ImageURL);
		WriteLine("Filename", Filename);
		WriteLine("Size", Size);
		WriteLine("Radius", Radius);
		WriteLine("CurCutout", CurCutout);
		// For objects that are not tilt-up panels GetComponent returns null and SaveCutouts writes
		// nothing.
		var tiltUpPanel = basicObjectLogic.gameObject.GetComponent<CrppObj_TiltUpPanel>();
		SaveCutouts(tiltUpPanel);
	}

	/// <summary>
	/// The object must carry an ObjectDataDisplay, since odd is used without a check. Color,
	/// Filename and CurCutout are set only inside their branches and otherwise keep earlier values.
	/// </summary>
	public void SetupSaveData(BasicObjectLogic obj)
	{
		var odd = obj.gameObject.GetComponent<ObjectDataDisplay>();
		SetObjectShape(odd);
		Name = odd.CurrentObjectLogic.Settings.Description;
		var groundSettings = odd.CurrentObjectLogic.Settings as GroundSettingsParameter;
		// Only ground settings carry an image; any other shape writes an empty ImageURL.
		ImageURL = groundSettings != null ? groundSettings.ImageURL : null;
		if (obj.GetComponent<MeshRenderer>() != null)
		{
			// ToHtmlStringRGB gives six hex digits without alpha, so pure red becomes "#FF0000".
			Color = "#" + ColorUtility.ToHtmlStringRGB(obj.GetComponent<MeshRenderer>().material.color);
		}
		ObjectInfo objInfo = new ObjectInfo();
		objInfo.Init(obj.gameObject);
		X = objInfo.ObjectCenterX.ToFeet().Trim();
		Y = objInfo.ObjectCenterY.ToFeet().Trim();
		Z = objInfo.ObjectCenterZ.ToFeet().Trim();
		Length = objInfo.ObjectLength.ToFeet().Trim();
		Width = objInfo.ObjectWidth.ToFeet().Trim();
		Depth = objInfo.ObjectDepth.ToFeet().Trim();
		Rotation = objInfo.ObjectRotation;
		Angle = objInfo.ObjectAngle;

		// Base and Top pairs repeat the plain width and depth, so a lattice section read back gets
		// the same values through BaseWidth and BaseDepth.
		BaseWidth = objInfo.ObjectWidth.ToFeet().Trim();
		BaseDepth = objInfo.ObjectDepth.ToFeet().Trim();
		TopWidth = objInfo.ObjectWidth.ToFeet().Trim();
		TopDepth = objInfo.ObjectDepth.ToFeet().Trim();

		// Needs a CustomObjectLogic component; Filename is recovered from its settings' URL, which
		// AddObject rebuilds from Filename on load.
		if (odd.CurrentObjectLogic.MyShape == PossibleShapes.Custom)
		{
			var customObjLogic = obj.GetComponent<CustomObjectLogic>();
			var customSetting = customObjLogic.Settings as CustomSettingsParameter;
			Filename = URILibrary.GetJobsiteObjectsAssetFileName(customSetting.URL);
		}

		Size = objInfo.ObjectSize.ToFeet().Trim();
		// Files store a radius, so the diameter is halved, e.g. 10 gives 5.
		Radius = objInfo.ObjectDiameter.ToFeet().Trim() / 2;

		var tiltupPanel = obj.gameObject.GetComponent<CrppObj_TiltUpPanel>();
		if (tiltupPanel != null)
		{
			CurCutout = tiltupPanel.CurCutout;
		}
	}

	/// <summary>
	/// Entry i pairs cutouts[i] with CutoutNames()[i - 1], and element 0 of the panel's Cutout
	/// array is not written. For an array of length 3, entries 1 and 2 are written from elements 1
	/// and 2 with names 0 and 1; for length 0 or 1 nothing is.
	/// </summary>
	private void SaveCutouts(CrppObj_TiltUpPanel crppObj_TiltUpPanel)
	{
		if (crppObj_TiltUpPanel != null)
		{
			var cutouts = crppObj_TiltUpPanel.Cutout;
			for (int i = 1; i < cutouts.Length; i++)
			{
				WriteLine("CutoutName_" + i, crppObj_TiltUpPanel.CutoutNames()[i - 1]);
				WriteLine("CutoutX_" + i, cutouts[i].X);
				WriteLine("CutoutY_" + i, cutouts[i].Y);
				WriteLine("CutoutW_" + i, cutouts[i].W);
				WriteLine("CutoutH_" + i, cutouts[i].H);
			}
		}
	}

	/// <summary>
	/// The strings match those GetShape maps back, e.g. ConstrBuilding to "Building" and LOAD to
	/// "Load"; a shape not listed leaves Shape at its previous value.
	/// </summary>
	private void SetObjectShape(ObjectDataDisplay objectDataDisplay)
	{
		switch (objectDataDisplay.CurrentObjectLogic.MyShape)
		{
			case PossibleShapes.Box:
				Shape = "Box";
				break;
			case PossibleShapes.ConstrBuilding:
				Shape = "Building";
				break;
			case PossibleShapes.Beam:
				Shape = "Beam";
				break;
			case PossibleShapes.LatticeSection:
				Shape = "Lattice Section";
				break;
			case PossibleShapes.TiltUpPanel:
				Shape = "TiltUpPanel";
				break;
			case PossibleShapes.Rope:
				Shape = "Rope";
				break;
			case PossibleShapes.ZCylinder:
				Shape = "ZCylinder";
				break;
			case PossibleShapes.Cylinder:
				Shape = "Cylinder";
				break;
			case PossibleShapes.Sphere:
				Shape = "Sphere";
				break;
			case PossibleShapes.Ground:
				Shape = "Ground";
				break;
			case PossibleShapes.Complex:
				Shape = "Complex";
				break;
			case PossibleShapes.Custom:
				Shape = "Custom";
				break;
			case PossibleShapes.LOAD:
				Shape = "Load";
				break;
			case PossibleShapes.Text:
				Shape = "Text";
				break;
		}
	}
	#endregion
}
