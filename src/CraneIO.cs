/*
 * Holds the crane block of a lift-plan text file for the LiftPlanIO pipeline. LoadData moves a
 * shared line cursor through a "=== Rigging" section, and Defaults writes a fresh "*** Crane_0"
 * block as key=value lines through the inherited WriteLine. A line holding "***" ends the rigging
 * scan, and the same marker opens the block Defaults writes. Save runs SetupSaveData, and Reset
 * hands off to the base class.
 */
using System;
using System.Linq;
using Crosstales.FB;
using Crosstales.Common.Util;
using UnityEngine;
using UnityEngine.UI.Extensions;
using TalraRix;

public class CraneIO : LiftPlanIO
{
    /// <summary>
    /// LineNumber is passed by reference, so the caller resumes from wherever this method leaves
    /// the cursor. For lines ["=== Rigging", "a=1", "*** Crane_0"] starting at 0, the cursor moves
    /// to 1 and then 2, and the loop breaks with LineNumber still 2. The marker line is left for
    /// the caller to handle.
    /// </summary>
    public override void LoadData(ref string[] sLines, ref int LineNumber)
    {
        // Once the inherited HasRun flag is true, the cursor is not moved at all.
        if (HasRun == true)
        {
            return;
        }
        string CurLine = sLines[LineNumber].Trim();
        // Only an exact match after trimming starts the scan. Any other line leaves LineNumber
        // unchanged.
        if (CurLine == "=== Rigging") // Search for landmark
        {
            // Look for entries within this landmark
            while (LineNumber < sLines.Length - 1)
            {
                // The cursor is advanced before reading, so the landmark line itself is never
                // parsed. The loop bound of Length - 1 keeps the new index inside the array.
                LineNumber = LineNumber + 1;
                CurLine = sLines[LineNumber].Trim();
                // Contains matches "***" anywhere in the line, not only at its start.
                if (CurLine.Contains("***"))
                {
                    break; // No more Crane entries.
                }
                else
                {
                    if (!HasRun)
                    {
                        // The key is lowercased, so later key checks do not depend on case. The
                        // value keeps its original case.
                        string name = LiftPlanIOUtils.VarName(CurLine).ToLower();
                        string value = LiftPlanIOUtils.VarValue(CurLine);
                    }
                }
            }
        }
    }

    public void ApplyLoadedData()
    {
    }

    public override void Reset()
    {
        base.Reset();
    }

    public void Save()
    {
        SetupSaveData();
    }

    public void SetupSaveData()
    {
    }

    /// <summary>
    /// Every value is written as text, with booleans as "True" or "False" and numbers as plain
    /// digits.
    /// </summary>
    public void Defaults()
    {
        WriteLine("*** Crane_0");
        WriteLine("IsLoaded=False");
        WriteLine("UniqueKey=1");
        WriteLine("Make=");
        WriteLine("Model=");
        WriteLine("FileName=");
        WriteLine("UseSecondaryLoadChart=False");
        WriteLine("LoadChart_ExtraPath=");
        WriteLine("LoadChart_FileName=");
        WriteLine("LoadChartDescription=");
        WriteLine("LoadChart2_ExtraPath=");
        WriteLine("LoadChart2_FileName=");
        WriteLine("LoadChart2Description=");
        // Config holds seven comma-separated numbers, all zero by default.
        WriteLine("Config=0,0,0,0,0,0,0");
        WriteLine("Config_CenterPinX=0");
        WriteLine("Config_CenterPinY=0");
        WriteLine("Config_CenterPinZ=0");
        WriteLine("Config_CarrierAngle=0");
        WriteLine("Config_SwingAngle=0");
        WriteLine("Config_HookHeight=0");
        WriteLine("BoomLengthIsIntermediate=False");
        WriteLine("OverrideBoomAngle=False");
        WriteLine("ShowLiftArc=False");
        WriteLine("ShowTailswing=False");
        WriteLine("ShowTipArc=False");
        WriteLine("ShowOriginXZ=False");
        WriteLine("ShowOriginY=False");
        WriteLine("LiftArcYOffset=0");
        WriteLine("TailArcYOffset=0");
        WriteLine("TipArcYOffset=0");
        WriteLine("LiftMode=0");
        WriteLine("ShowCraneSetup=False");

        // Capacity Deductions
        WriteLine("CapacityPct=100");
        WriteLine("StowedJibDeduction=0");
        WriteLine("Deduction1=0");
        WriteLine("Deduction2=0");
        WriteLine("DeductionLabel1=Capacity Deduction");
        WriteLine("DeductionLabel2=Capacity Deduction");

        WriteLine("PrintCraneInfo=True");
        WriteLine("PrintLoadInfo=True");
        // PrintDetailedRigging is the only default read from a player preference. When
        // "ShowRiggingDetails" has never been stored, it falls back to true.
        string buffer = PlayerPrefsUtil.GetBool("ShowRiggingDetails", true) ? "True" : "False";
        WriteLine("PrintDetailedRigging=" + buffer);
        WriteLine("PrintSlingTension=False");
        // User Colors
        WriteLine("UserColors_BoomSection=0");
        WriteLine("UserColors_Carrier=0");
        WriteLine("UserColors_Counterweight=0");
        WriteLine("UserColors_Crane=0");
        WriteLine("UserColors_CraneTrim=0");
        WriteLine("UserColors_Lattice=0");
        WriteLine("UserColors_Outrigger=0");
        WriteLine("UserColors_Upperworks=0");
        WriteLine("UserColors_UpperworksTrim=0");

        // Crawler Settings
        WriteLine("CraneLoadCrawlerMaxL=0");
        WriteLine("CraneLoadCrawlerTW=0");
        WriteLine("CrawlerTrackIndex=0");

        WriteLine("GroundSurface=0");

        // Variable Proportional Control
        WriteLine("VpcIsLocked=False");
        WriteLine("VpcLockedRadius=0");
    }
}
