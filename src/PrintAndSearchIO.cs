/*
 * Moves the print options of the scene's LiftPlanInfo to and from the "*** PrintOptions" section
 * of a lift plan text file. On save, SetupSaveData first copies the scene values into private
 * fields, and Save writes them as key lines; Defaults may then append fixed search sections. On
 * load, LoadData parses each key into the same private fields and pushes them to LiftPlanInfo
 * through ApplyLoadedData. The fields are therefore the staging area in both directions. Every
 * path finds LiftPlanInfo with FindObjectOfType, so one must exist in the scene.
 */
using System;
using RuntimeEditor;
using UnityEngine;
using Battlehub.RTSaveLoad2;

public class PrintAndSearchIO : LiftPlanIO
{
    /// <summary>
    /// LineNumber must point at the section header. If the current line is anything else, nothing
    /// is consumed and LineNumber is unchanged. Both parameters are passed by ref so the caller
    /// continues from wherever parsing stopped.
    /// </summary>
    public override void LoadData(ref string[] sLines, ref int LineNumber)
    {
        if (HasRun)
            return;

        var sLine = sLines[LineNumber].Trim();
        if (sLine == "*** PrintOptions")
        {
            // LineNumber is incremented before each read, so this bound keeps the index inside the
            // array. A section that runs to end of file leaves LineNumber on the final line.
            while (LineNumber < sLines.Length - 1)
            {
                // Because the index advances before the read, a break leaves LineNumber on the
                // next section's header line for the caller to handle.
                LineNumber = LineNumber + 1;
                sLine = sLines[LineNumber].Trim();

                // Jump out of function when new section found
                if (sLine.Contains("***"))
                    break;

                if (HasRun)
                    continue;
                // VarName and VarValue split the trimmed line into key and value. int.Parse and
                // bool.Parse below throw on a malformed value, which ends the load of the rest of
                // the section.
                var varName = LiftPlanIOUtils.VarName(sLine);
                var varValue = LiftPlanIOUtils.VarValue(sLine);
                // Unknown keys are ignored on load.
                switch (varName)
                {
                    case "Layout":
                        Layout = int.Parse(varValue);
                        break;
                    case "Type":
                        Type = int.Parse(varValue);
                        break;
                    case "Landscape":
                        Landscape = bool.Parse(varValue);
                        break;
                    case "Show2dScale":
                        Show2dScale = bool.Parse(varValue);
                        break;
                    case "ColorBackground":
                        ColorBackground = bool.Parse(varValue);
                        break;
                    case "Notes":
                        Notes = varValue;
                        break;
                    case "Title":
                        Title = varValue;
                        break;
                    case "Project":
                        Project = varValue;
                        break;
                    case "Description":
                        Description = varValue;
                        break;
                    case "Customer":
                        Customer = varValue;
                        break;
                    case "DrawnBy":
                        DrawnBy = varValue;
                        break;
                    case "EquipmentNotes":
                        EquipmentNotes = varValue;
                        break;
                    case "ConfigurationNotes":
                        ConfigurationNotes = varValue;
                        // ApplyLoadedData copies every staged field at once, so it only reflects
                        // keys read so far. In the order Save writes them, PlanDate is the last of
                        // these two keys, so all earlier keys have reached LiftPlanInfo by then.
                        ApplyLoadedData();
                        break;
                    case "PlanDate":
                        PlanDate = varValue;
                        ApplyLoadedData();
                        break;
                    case "PrintImage1":
                        PrintImage1 = varValue;
                        // ApplyLoadedData does not carry PrintImage1, so it is pushed to
                        // LiftPlanInfo directly here; Save writes it after PlanDate.
                        GameObject.FindObjectOfType<LiftPlanInfo>().PrintImage1 = PrintImage1;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Pushes all staged fields except PrintImage1 onto the scene's LiftPlanInfo. Title maps to
    /// Name and PlanDate to Date, mirroring SetupSaveData.
    /// </summary>
    public void ApplyLoadedData()
    {
        var planInfo = GameObject.FindObjectOfType<LiftPlanInfo>();

        planInfo.Layout = Layout;
        planInfo.Type = Type;
        planInfo.Landscape = Landscape;
        planInfo.Show2dScale = Show2dScale;
        planInfo.ColorBackground = ColorBackground;
        planInfo.Notes = Notes;
        planInfo.Name = Title;
        planInfo.Project = Project;
        planInfo.Description = Description;
        planInfo.Customer = Customer;
        planInfo.DrawnBy = DrawnBy;
        planInfo.Date = PlanDate;
        planInfo.EquipmentNotes = EquipmentNotes;
        planInfo.ConfigurationNotes = ConfigurationNotes;
    }

    public override void Reset()
    {
        base.Reset();
    }

    /// <summary>
    /// Staging copies of LiftPlanInfo values, filled by SetupSaveData before writing and by
    /// LoadData while reading.
    /// </summary>
    int Layout;
    int Type;
    bool Landscape;
    bool Show2dScale;
    bool ColorBackground;
    string Notes;
    string Title;
    string Project;
    string Description;
    string Customer;
    string DrawnBy;
    string EquipmentNotes;
    string ConfigurationNotes;
    string PlanDate;
    string PrintImage1;

    /// <summary>
    /// SetupSaveData must run before the WriteLine calls so they write the current scene values,
    /// not whatever was last loaded or saved.
    /// </summary>
    public void Save()
    {
        SetupSaveData();
        WriteLine("*** PrintOptions");

        WriteLine("Layout", Layout);
        WriteLine("Type", Type);
        WriteLine("Landscape", Landscape);
        WriteLine("Show2dScale", Show2dScale);
        WriteLine("ColorBackground", ColorBackground);
        WriteLine("Notes", Notes);
        WriteLine("Title", Title);
        WriteLine("Project", Project);
        WriteLine("Description", Description);
        WriteLine("Customer", Customer);
        WriteLine("DrawnBy", DrawnBy);
        WriteLine("EquipmentNotes", EquipmentNotes);
        WriteLine("ConfigurationNotes", ConfigurationNotes);
        WriteLine("PlanDate", PlanDate);
        WriteLine("PrintImage1", PrintImage1);

        // The default search sections are appended after the print options, so they follow them in
        // the output.
        Defaults();
    }

    public void SetupSaveData()
    {
        var planInfo = GameObject.FindObjectOfType<LiftPlanInfo>();

        Layout = planInfo.Layout;
        Type = planInfo.Type;
        Landscape = planInfo.Landscape;
        Show2dScale = planInfo.Show2dScale;
        ColorBackground = planInfo.ColorBackground;
        Notes = planInfo.Notes;
        Title = planInfo.Name;
        Project = planInfo.Project;
        Description = planInfo.Description;
        Customer = planInfo.Customer;
        DrawnBy = planInfo.DrawnBy;
        EquipmentNotes = planInfo.EquipmentNotes;
        ConfigurationNotes = planInfo.ConfigurationNotes;
        PlanDate = planInfo.Date;
        PrintImage1 = planInfo.PrintImage1;
    }

    /// <summary>
    /// Only the rigging designer sub-app gets these sections; other sub-apps save the print options
    /// alone.
    /// </summary>
    public void Defaults()
    {
        if(DoNotDestroyData.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            QuickSearchSettingsDefaults();
            SearchSettingsDefaults();
        }
    }

    public void QuickSearchSettingsDefaults()
    {
        // Default lines are written as fixed, pre-formatted text with a leading space rather than
        // through the key/value overloads, so their values never depend on scene state.
        WriteLine("*** QuickSearchSettings");

        WriteLine(" LoadWeight=1000");
        WriteLine(" LoadHeight=15");
        WriteLine(" LoadShape=Box");
        WriteLine(" LoadBoxL=5");
        WriteLine(" LoadBoxW=5");
        WriteLine(" LoadBoxD=5");
        WriteLine(" LoadCylDepth=5");
        WriteLine(" LoadCylDiameter=5");

        WriteLine(" CraneOffCenter=False");
        WriteLine(" CraneZ=0");
        WriteLine(" CraneZDirection=Left");
        WriteLine(" MinLiftRadius=10");

        WriteLine(" FrontOb=True");
        WriteLine(" FrontObL=30");
        WriteLine(" FrontObW=30");
        WriteLine(" FrontObH=15");
        WriteLine(" LoadDistance=10");
        WriteLine(" MinSetupDistance=0");

        WriteLine(" RearOb=False");
        WriteLine(" RearObDistance=100");
        WriteLine(" RearObL=30");
        WriteLine(" RearObW=30");
        WriteLine(" RearObH=15");

        WriteLine(" LeftOb=False");
        WriteLine(" LeftObDistance=30");
        WriteLine(" LeftObL=30");
        WriteLine(" LeftObW=30");
        WriteLine(" LeftObH=15");

        WriteLine(" RightOb=False");
        WriteLine(" RightObDistance=30");
        WriteLine(" RightObL=30");
        WriteLine(" RightObW=30");
        WriteLine(" RightObH=15");

        WriteLine(" MultiOb=False");
        WriteLine(" Ob2H=0");
        WriteLine(" Ob2L=0");
        WriteLine(" Ob3H=0");
        WriteLine(" Ob3L=0");
        WriteLine(" Ob4H=0");
        WriteLine(" Ob4L=0");
        WriteLine(" Ob5H=0");
        WriteLine(" Ob5L=0");
        WriteLine(" JobsiteType=0");
    }

    private void SearchSettingsDefaults()
    {
        WriteLine("*** SearchSettings");

        WriteLine(" LoadX=0");
        WriteLine(" LoadZ=0");
        WriteLine(" LoadY=0");
        WriteLine(" LoadAtFixedAngle=False");
        WriteLine(" LoadAngle=0");
        WriteLine(" LoadPositionHasBeenSet=False");

        WriteLine(" CraneXmax=-10");
        WriteLine(" CraneXmin=-200");
        WriteLine(" CraneZ=0");
        WriteLine(" CraneY=0");

        WriteLine(" MattingDepth=0");
        WriteLine(" CarrierClearance=5");
        WriteLine(" BoomClearance=5");
        WriteLine(" RiggingClearance=5");
        WriteLine(" HookClearance=5");

        WriteLine(" SearchType=0");
        WriteLine(" UseOldSearchMethod=False");
        WriteLine(" MinTonnage=0");
        WriteLine(" MaxTonnage=9999");

        WriteLine(" SearchHydraulicCranes=True");
        WriteLine(" SearchLatticeCranes=True");
        WriteLine(" SearchOnTires=True");
        WriteLine(" SearchOnOutriggers=True");
        WriteLine(" SearchOnCrawlers=True");
        WriteLine(" SearchJibCharts=True");
        WriteLine(" SearchRestrictedCharts=True");
        WriteLine(" ChartDeduction=100");

        WriteLine(" CranesToSearchOption=0");
        WriteLine(" CranesToSearchGroup=0");
        WriteLine(" CranesToSearchMake=");
        WriteLine(" CranesToSearchBranch=");

        // A second header follows in the same call, so SearchResults is always written together
        // with SearchSettings, with a zero search time and no collision.
        WriteLine("*** SearchResults");

        WriteLine(" SearchTime=0");
        WriteLine(" LoadOrRiggingCollidesWithJobsite=False");
    }
}
