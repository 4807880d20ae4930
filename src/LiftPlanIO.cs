using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using TalraRix.PLE.Web;
using TalraRix.Flags;

public class LiftPlanIO
{
	List<string> breakList;
	public bool HasRun { get; set; }
	
	public virtual void LoadData(ref string[] sLines, ref int LineNumber)
	{

	}
	
	/// <summary>
	/// True if the line contains any section marker. An empty list is impossible, because the
	/// constructor fills it.
	/// </summary>
	public bool HasBreak(string currLine)
	{
		for (int i = 0; i < breakList.Count; i++)
		{
			if (currLine.Contains(breakList[i]))
			{
				return true;
			}
		}
		return false;
	}
	
	public virtual void Reset()
	{
		HasRun = false;
	}

	/// <summary>
	/// Reads a dot decimal (the fixed Slant=1.570796, a plan made elsewhere) and a comma decimal
	/// (WriteLine on a comma-decimal machine) the same on every machine.
	/// </summary>
	protected static float ParseFloat(string value)
	{
		return float.Parse(value.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
	}

	public void WriteLine(string varName, string varValue)
	{
		IXTELIXSingleton<LiftPlanWriter>.Instance.SB.AppendLine(varName + "=" + varValue);
	}

	public void WriteLine(string varName, int varValue)
	{
		IXTELIXSingleton<LiftPlanWriter>.Instance.SB.AppendLine(varName + "=" + varValue);
	}

	/// <summary>
	/// Floats are rounded to the nearest 0.01 unless told otherwise, e.g. 12.345 is written as
	/// about 12.35. The value is written in the current culture's number format, while loading uses
	/// float.Parse. With appendNewline an empty line follows the value's line.
	/// </summary>
	public void WriteLine(string varName, float varValue, bool ignoreRounding = false, bool appendNewline = false)
	{
		if (!ignoreRounding)
		{
			varValue = MathUtil.NearestRound(varValue, .01f);
		}
		IXTELIXSingleton<LiftPlanWriter>.Instance.SB.AppendLine(varName + "=" + varValue);
		if (appendNewline)
		{
			IXTELIXSingleton<LiftPlanWriter>.Instance.SB.AppendLine();
		}
	}

	public void WriteLine(string varName, bool varValue)
	{
		string boolValue = varValue ? "True" : "False";
		IXTELIXSingleton<LiftPlanWriter>.Instance.SB.AppendLine(varName + "=" + boolValue);
	}

	public void WriteLine(string varNameAndValue)
	{
		IXTELIXSingleton<LiftPlanWriter>.Instance.SB.AppendLine(varNameAndValue);
	}

	/// <summary>
	/// Complex subtypes share the "Complex" type and differ only by SubType. Every other name
	/// passes through unchanged.
	/// </summary>
	public string GetJobsiteObjectShapeNameType(string shape)
	{
		if (shape == "Building" 
			|| shape == "Beam" 
			|| shape == "Lattice Section" 
			|| shape == "TiltUpPanel" 
			|| shape == "Rope")
		{
			return "Complex";
		}
		else
		{
			return shape;
		}
	}

	/// <summary>
	/// Exact, case-sensitive match. Anything unknown, including null, becomes Box.
	/// </summary>
	public PossibleShapes GetShape(string shape)
	{
		if (shape == "Box") return PossibleShapes.Box;
		if (shape == "Building") return PossibleShapes.ConstrBuilding;
		if (shape == "Beam") return PossibleShapes.Beam;
		if (shape == "Lattice Section") return PossibleShapes.LatticeSection;
		if (shape == "TiltUpPanel") return PossibleShapes.TiltUpPanel;
		if (shape == "Rope") return PossibleShapes.Rope;
		if (shape == "ZCylinder") return PossibleShapes.ZCylinder;
		if (shape == "Cylinder") return PossibleShapes.Cylinder;
		if (shape == "Sphere") return PossibleShapes.Sphere;
		if (shape == "Ground") return PossibleShapes.Ground;
		if (shape == "Complex") return PossibleShapes.Complex;
		if (shape == "Custom") return PossibleShapes.Custom;
		if (shape == "Load") return PossibleShapes.LOAD;
		if (shape == "Text") return PossibleShapes.Text;
		return PossibleShapes.Box;
	}

	public LiftPlanIO()
	{
		breakList = new List<string>();
		breakList.Add("^^^");
		breakList.Add("***");
		breakList.Add("###");
	}
}
