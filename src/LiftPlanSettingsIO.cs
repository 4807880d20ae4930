/*
 * Reads and writes the "*** Settings" section. LoadData forwards each known key with its parsed
 * value to WebCallsUtil.EditSettings. Save writes SettingsManager's current settings mixed with
 * fixed lines that LoadData has no case for.
 */
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.SceneManagement;
using TalraRix.PLE.Web;

public class LiftPlanSettingsIO : LiftPlanIO
{
	public override void LoadData(ref string[] sLines, ref int LineNumber)
	{
		if (HasRun) return;
		var currLine = sLines[LineNumber].Trim();
		// Only this exact trimmed header starts the section; any other line leaves LineNumber and
		// HasRun unchanged.
		if (currLine == "*** Settings")
		{
			// Same rule as the info reader: the loop checks the next index against the array
			// length, as LineNumber is incremented before it is read.
			while (LineNumber + 1 < sLines.Length)
			{
				LineNumber++;
				currLine = sLines[LineNumber].Trim();
				if (currLine.Contains("***"))
				{
					// The next header ends the section with LineNumber left on it for the caller.
					HasRun = true;
					return;
				}

				string varName = LiftPlanIOUtils.VarName(currLine);
				string varValue = LiftPlanIOUtils.VarValue(currLine);

				switch (varName)
				{
					// int.Parse, float.Parse and bool.Parse throw on malformed values, which
					// aborts the rest of the load.
					case "Units": WebCallsUtil.EditSettings("Units", int.Parse(varValue)); break;
					case "FontSize": WebCallsUtil.EditSettings("FontSize", float.Parse(varValue)); break;
					case "strFontColor": WebCallsUtil.EditSettings("strFontColor", varValue); break;
					case "ShowGrid": WebCallsUtil.EditSettings("ShowGrid", bool.Parse(varValue)); break;
					case "ShowGridLabels": WebCallsUtil.EditSettings("ShowGridLabels", bool.Parse(varValue)); break;
					// Two keys are renamed on the way: ShowOriginY feeds ShowJobsiteOriginY and
					// ShowOriginXZ feeds ShowJobsiteOrigin, the reverse of the pairs Save writes.
					case "ShowOriginY": WebCallsUtil.EditSettings("ShowJobsiteOriginY", bool.Parse(varValue)); break;
					case "ShowOriginXZ": WebCallsUtil.EditSettings("ShowJobsiteOrigin", bool.Parse(varValue)); break;
					case "GridSpacing": WebCallsUtil.EditSettings("GridSpacing", float.Parse(varValue)); break;
					case "DimensionMode": WebCallsUtil.EditSettings("DimensionMode", int.Parse(varValue)); break;
					case "Ground": WebCallsUtil.EditSettings("Ground", int.Parse(varValue)); break;
					case "Sky": WebCallsUtil.EditSettings("Sky", int.Parse(varValue)); break;
					case "DimensionBackground": WebCallsUtil.EditSettings("DimensionBackground", bool.Parse(varValue)); break;
				}

			}
		}
	}

	public void Save()
	{
		// Unlike the info section's Save, this one writes its own header, which LoadData must find
		// exactly.
		WriteLine("*** Settings");
		var settings = SettingsManager.Instance.CurrentSettings;

		WriteLine("Units", settings.Units);
		WriteLine("FontSize", settings.FontSize);
		// Fixed lines such as this are written as raw text through the single-string overload.
		WriteLine("FontSize_Unity=10");
		WriteLine("strFontColor", settings.strFontColor);
		WriteLine("ShowAxes=True");
		WriteLine("ShowGrid", settings.ShowGrid);
		WriteLine("ShowGridLabels", settings.ShowGridLabels);
		WriteLine("ShowOriginY", settings.ShowJobsiteOriginY);
		WriteLine("ShowOriginXZ", settings.ShowJobsiteOrigin);
		WriteLine("GridSpacing", settings.GridSpacing);
		WriteLine("DimensionMode", settings.DimensionMode);
		WriteLine("X3dView=Iso1");
		WriteLine("TextureBG=False");
		WriteLine("Ground", settings.Ground);
		WriteLine("Sky", settings.Sky);
		WriteLine("DrawForOrthoElev=False");
		WriteLine("JobsiteZoomOut=False");
		WriteLine("OrthoDisplayWidth1=0");
		WriteLine("OrthoDisplayWidth2=0");
		WriteLine("OrthoDisplayWidth_Rigging1=0");
		WriteLine("OrthoDisplayWidth_Rigging2=0");
		WriteLine("CraneSetupOptionsSourcePage=0");
		WriteLine("SearchSetupSourcePage=0");
		WriteLine("ChooseCraneSourcePage=0");
		WriteLine("DimensionZoomWithCamera=False");
		WriteLine("DimensionBackground", settings.DimensionBackground);
	}

	private void WriteDefaults()
	{
		WriteLine("");
	}

	public override void Reset()
	{
		base.Reset();
	}
}
