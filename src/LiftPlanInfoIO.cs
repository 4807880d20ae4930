/*
 * Reads and writes the lift plan's info section. LoadData copies known keys into the scene's
 * LiftPlanInfo, except IsPublic, which goes to a PlayerPrefs flag. Save writes the four values
 * after a version line and then a fixed block of default keys.
 */
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.SceneManagement;
using TalraRix.PLE.Web;
using TalraRix.Flags;
using static LiftPlanInfo;

public class LiftPlanInfoIO : LiftPlanIO
{
	/// <summary>
	/// Searches the scene on every access; with no LiftPlanInfo present, the setters in LoadData
	/// throw.
	/// </summary>
	public LiftPlanInfo LiftPlanInfo
	{
		get { return UnityEngine.Object.FindObjectOfType<LiftPlanInfo>(); }
	}

	public override void LoadData(ref string[] sLines, ref int LineNumber)
	{
		if (HasRun) return;
		// LineNumber is incremented before it is read, so the loop checks the next index
		// against the array length.
		while (LineNumber + 1 < sLines.Length)
		{
			LineNumber++;
			string currLine = sLines[LineNumber].Trim();
			// The line at LineNumber on entry is never parsed, since reading starts at the next
			// index. The first "***" line ends the section and stays under LineNumber for the
			// caller.
			if (currLine.Contains("***"))
			{
				HasRun = true;
				return;
			}
			string varName = LiftPlanIOUtils.VarName(currLine);
			string varValue = LiftPlanIOUtils.VarValue(currLine);
			switch (varName)
			{
				case "Name":
					LiftPlanInfo.Name = varValue;
					break;
				case "Description":
					LiftPlanInfo.Description = varValue;
					break;
				case "Customer":
					LiftPlanInfo.Customer = varValue;
					break;
				case "IsPublic":
					// bool.Parse accepts "True" or "False" in any letter case, as Save's bool
					// overload writes them, and throws on anything else.
					PlayerPrefsUtil.SetBool("LiftPlanIsPublic", bool.Parse(varValue));
					break;
			}

		}
	}

	public void Save()
	{
		WriteLine("Version", 1);
		LiftPlanInfo info = UnityEngine.Object.FindObjectOfType<LiftPlanInfo>();
		WriteLine("Name", info.Name);
		WriteLine("Description", info.Description);
		WriteLine("Customer", info.Customer);
		WriteLine("IsPublic", info.IsPublic);
		WriteDefaults();
	}

	/// <summary>
	/// The keys below have fixed values, and LoadData has no case for any of them.
	/// </summary>
	private void WriteDefaults()
	{
		WriteLine("CurPage=");
		WriteLine("PrevPage=");
		WriteLine("LastFinishedPage=");
		WriteLine("LastCraneSearchPage=");
		WriteLine("CurrentPage=30");
		WriteLine("LandingPage=30");
		WriteLine("DidQuickSearch=False");
		WriteLine("CurCraneIndex=0");
		WriteLine("NextCraneKey=2");
		WriteLine("SearchCraneMake=");
		WriteLine("ChooseCraneMake=");
		WriteLine("ChooseCraneMakeAndModel=");
		WriteLine("ChooseCraneConfig=0,0,0,0,0,0,0");
		WriteLine("ChooseCraneConfig_CenterPinX=0");
		WriteLine("ChooseCraneConfig_CenterPinY=0");
		WriteLine("ChooseCraneConfig_CenterPinZ=0");
		WriteLine("ChooseCraneConfig_CarrierAngle=0");
		WriteLine("ChooseCraneConfig_SwingAngle=0");
		WriteLine("ChooseCraneConfig_HookHeight=0");
		WriteLine("ChooseCraneConfig_TowerHeight=0");
		WriteLine("Jobsite_FirstObjectIsPrimary=False");
		WriteLine("Jobsite_CurObjectIndex=0");
		WriteLine("CurDimension=0");
		WriteLine("viewID=");
		WriteLine("viewPassword=");
		WriteLine("viewNotes=");
		WriteLine("IsMultiCraneLift=False");
		WriteLine("NextSnapshotIndex=1");
	}

	public override void Reset()
	{
		base.Reset();
	}
}
