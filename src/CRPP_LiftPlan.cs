using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System.IO;
using SelectionExtensions;
using _03_Scripts.CodeConverters;
using _03_Scripts.Scripts;
using Scripts.Models.CRPP;
using Scripts.UI.MainMenu;
using Scripts.UI.WindowsCommandBar;
using Scripts.Models.WindowsSystem;
using Scripts.PlansManagement;
using Scripts.RiggingTool2._0;
using Scripts.RiggingTool2._0.Interfaces;
using Scripts.RiggingTool2._0.Managers.plans;
using Scripts.RiggingTool2._0.MVP;
using Rigging;

/// <summary>
/// Script file that holds all of the classes that are GLOBAL to all Lift Plans
/// 
/// Every tool (Ex. Sketchpad, Rigging Designer, etc.) will have a serialized version of this class with only those attributes that apply to the tool.
/// This will ensure an easier way when working with files.
/// </summary>

/// <summary>
/// Main CRPP Type Class
/// 
/// Every tool will have a child class of this class.  Ex. CRPP_SketchpadLiftPlan
/// </summary>
public class CRPP_LiftPlan
{
    #region Variables

    /// <summary>
    /// Name of this lift plan
    /// </summary>
    public string Name;

    /// <summary>
    /// Whatever the customer wants to put here
    /// </summary>
    public string Description;

    /// <summary>
    /// phone number, email, whatever
    /// </summary>
    public string Customer;
    public bool IsPublic;

    /// <summary>
    /// cranes!
    /// </summary>
    public CRPP_Crane[] Crane;

    /// <summary>
    /// Index of the current crane we are working with
    /// 
    /// This is zero based, so the first crane is 0
    /// </summary>
    public int CurCraneIndex;

    /// <summary>
    /// Unity Window capture related
    /// </summary>
    public int UnityWindowCaptureIndex;

    /// <summary>
    /// 2D=0, 3D=1
    /// </summary>
    public int CurDimension;
    public bool DidQuickSearch;
    
    public string ChooseCraneMake;
    public string ChooseCraneMakeAndModel;

    /// <summary>
    /// Crane make selection done from the main menu
    /// </summary>
    public string SearchCraneMake;            

    public string DataPath;
    public string UserPath;
    public string X3DPath;

    public string X3DUrlPath;
    public string UploadPath;
    public string UploadUrlPath;
    public string UploadUrlPathAdmin;

    /// <summary>
    /// Name of the X3D file
    /// </summary>
    private string m_X3DFilename;
    public string CurPage;
    public string PrevPage;
    public string LastFinishedPage;
    public string LastCraneSearchPage;

    public string viewID;

    public string viewPassword;

    public string viewNotes;
    public bool IsRiggingPlan;

    /// <summary>
    /// Is this a multi Crane Lift
    /// </summary>
    public bool IsMultiCraneLift;

    /// <summary>
    /// Index of primary crane for multi-crane lift
    /// </summary>
    public int PrimaryCraneIndex;

    /// <summary>
    /// True keeps the test points until they are force cleared
    /// </summary>
    public bool TestPointsPersist;

    public CRPP_Crane CurCrane
    {
        get
        {
            try
            {
                // Clamps an index past the end to the last crane and stores the clamped value back
                // into CurCraneIndex, so reading this property can change state. With an empty
                // array this gives -1, and the indexer throws, which the catch turns into null.
                if (this.CurCraneIndex >= this.Crane.Length)
                    this.CurCraneIndex = this.Crane.Length - 1;
                // A null Crane array or a negative index also ends up in the catch and returns
                // null, so callers must check for null and not count on an exception.
                return this.Crane[this.CurCraneIndex];
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
    /// <summary>
    /// Adds a command to a rolling list of recent commands. A positive maxToStore replaces the
    /// stored limit for this call and every later one; zero or a negative value keeps the current
    /// limit, which starts at 10.
    /// </summary>
    public void AddRecentCommand(string command, int maxToStore = -1)
    {
        if (maxToStore > 0)
        {
            this.commandsToStore = maxToStore;
        }
        
        // The oldest items are dropped once the list
        // exceeds the number of commands to store
        this.RecentCommands.Add(command);
        // Only one entry is removed per call. If the limit is lowered below the current count, the
        // list shrinks by one item per later call rather than right away.
        if(this.RecentCommands.Count > commandsToStore)
        {
            this.RecentCommands.RemoveAt(0);
        }
    }

    public bool ForceSetCurrentCrane {get;set;}

    #endregion

    #region New Lift Plan Specific
    #region Variables

    /// <summary>
    /// Syncronizes Crane Key instead of using array index
    /// </summary>
    public int NextCraneKey = 1;

    /// <summary>
    /// Main Jobsite Object for Lift Planning 
    /// </summary>
    public CRPP_Jobsite CRPP_JobsiteObject = new CRPP_Jobsite();

    /// <summary>
    /// Main Global Setting Objects
    /// </summary>
    public CRPP_LiftPlanSettings Settings = new CRPP_LiftPlanSettings();
    public CRPP_LiftPlanSettings PrevSettings = new CRPP_LiftPlanSettings();

    /// <summary>
    /// this is set when the lift plan is loaded
    /// </summary>
    public int CurrentWorksheetIndex = -1;

    /// <summary>
    /// Slot 0 starts empty, which fits the 1-based NextSnapshotIndex.
    /// </summary>
    public CRPP_LiftPlan.SnapshotType[] Snapshot = new CRPP_LiftPlan.SnapshotType[1];

    /// <summary>
    /// This is a one based number that will get incremented when something saves a snapshot (printing or Z button)
    /// </summary>
    public int NextSnapshotIndex = 1;

    private int commandsToStore = 10;     // Default number of commands to store if one is not provided

    public List<String> RecentCommands = new List<string>();


    /// <summary>
    /// X3D up here so we do not have to instantiate for each Save
    /// </summary>
    private StringBuilder sbX3D = new StringBuilder();

    #endregion

    #region Working

    /// <summary>
    /// adjust for the data in the x3d, will start at 0,0,0 and we just track max/mins as n
    /// </summary>
    public CRPP_Vector WorldMin = new CRPP_Vector();

    /// <summary>
    /// changes everytime we add or take away something, we need this for x3d and the app3D
    /// </summary>
    public CRPP_Vector WorldMax = new CRPP_Vector();

    #endregion

    #region Test Stuff

    /// <summary>
    /// any stuff we need to write for testing points
    /// </summary>
    private CRPP_LiftPlan.TestPointType[] TestPoint = new CRPP_LiftPlan.TestPointType[1];

    /// <summary>
    /// any stuff we need to write for testing lines
    /// </summary>
    private CRPP_LiftPlan.TestLineType[] TestLine = new CRPP_LiftPlan.TestLineType[1];

    #endregion
    #endregion

    #region New Unity Renderer

    public StringBuilder sbUnity = new StringBuilder();

    #endregion    

    #region Methods
    #region Public

    public CRPP_LiftPlan(CRPP_CraneColors DefaultCraneColors = null)
    {
        try
        {
            // The FileFormat value is set on PrevSettings, not on Settings, which is replaced on
            // the next line.
            this.PrevSettings.FileFormat = "WriteAllSettings";
            this.Name = "Untitled";
            this.Settings = new CRPP_LiftPlanSettings();
            this.CRPP_JobsiteObject = new CRPP_Jobsite();
            // Starts with one slot that holds null, so CurCrane returns null until a crane is
            // assigned.
            this.Crane = new CRPP_Crane[1];
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Always returns the fixed point (-15, 0.2, 15).
    /// </summary>
    private CRPP_Vector GetAxesCoords()
    {
        try
        {
            return new CRPP_Vector(-15, 0.2F, 15);
        }
        catch (Exception)
        {
            return null;
        }
    }
    /// <summary>
    /// Widens the tracked minimum one axis at a time. A null vector is ignored. WorldMin starts at
    /// the origin, so it never goes above zero.
    /// </summary>
    private void CheckForWorldMin(CRPP_Vector V)
    {
        try
        {
            if (V != null)
            {
                if (V.X		<	this.WorldMin.X)
                    this.WorldMin.X = V.X;
                if (V.Y		<	this.WorldMin.Y)
                    this.WorldMin.Y = V.Y;
                if (V.Z		<	this.WorldMin.Z)
                    this.WorldMin.Z = V.Z;
            }
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Widens the tracked maximum one axis at a time. WorldMax starts at the origin, so it never
    /// goes below zero.
    /// </summary>
    private void CheckForWorldMax(CRPP_Vector V)
    {
        try
        {
            if (V != null)
            {
                if (V.X		> this.WorldMax.X)
                    this.WorldMax.X = V.X;
                if (V.Y		> this.WorldMax.Y)
                    this.WorldMax.Y = V.Y;
                if (V.Z		> this.WorldMax.Z)
                    this.WorldMax.Z = V.Z;
            }
        }
        catch (Exception)
        {
        }
    }

    public void ClearTestPoints(bool ForceClear = false)
    {
        try
        {
            // Clears when test points do not persist, or when ForceClear is set. Only persistent
            // points without a force are kept.
            if (!(this.TestPointsPersist & !ForceClear))
            {
                // Resets to a single default slot, so slot 0 is always an empty entry and real
                // points start at index 1.
                this.TestPoint = new CRPP_LiftPlan.TestPointType[1];
                this.TestLine = new CRPP_LiftPlan.TestLineType[1];
            }
        }
        catch (Exception)
        {
        }
    }
    public void AddTestPointV(CRPP_Vector V, int ColorIndex = 0, float R = 1)
    {
        try
        {
            if (V == null)
                return;
            // The array grows by one on each add, so adding n points copies the array n times.
            Array.Resize(ref this.TestPoint, this.TestPoint.Length + 1);
            ref TestPointType ptsRef1 = ref this.TestPoint[this.TestPoint.Length - 1];
            ptsRef1.V = V;
            ptsRef1.R = R;
            // Unlisted indices give white. Indices 2 and 3 both give yellow, 5 and 7 both give
            // blue, and 6 gives white.
            switch (ColorIndex)
            {
                default:
                    ptsRef1.Color = Color.white;
                    break;
                case 1:
                    ptsRef1.Color = Color.red;
                    break;
                case 2:
                    ptsRef1.Color = Color.yellow;
                    break;
                case 3:
                    ptsRef1.Color = Color.yellow;
                    break;
                case 4:
                    ptsRef1.Color = Color.green;
                    break;
                case 5:
                    ptsRef1.Color = Color.blue;
                    break;
                case 6:
                    ptsRef1.Color = Color.white;
                    break;
                case 7:
                    ptsRef1.Color = Color.blue;
                    break;
            }
        }
        catch (Exception)
        {
        }
    }
    public void AddTestPoint(float X, float Y, float Z, int ColorIndex = 0, float R = 1)
    {
        try
        {
            CRPP_Vector V = new CRPP_Vector(X, Y, Z);
            this.AddTestPointV(V, ColorIndex, R);
        }
        catch (Exception)
        {
        }
    }
    public void AddTestLineV(CRPP_Vector V1, CRPP_Vector V2, int ColorIndex = 0, float R = 1)
    {
        try
        {
            // If either end is null, the line is dropped without any message.
            if (V1 == null | V2 == null)
                return;
            Array.Resize(ref this.TestLine, this.TestLine.Length + 1);
            ref TestLineType ptsRef1 = ref this.TestLine[this.TestLine.Length - 1];
            ptsRef1.V1 = V1;
            ptsRef1.V2 = V2;
            ptsRef1.R = R;
            switch (ColorIndex)
            {
                default:
                    ptsRef1.Color = Color.white;
                    break;
                case 1:
                    ptsRef1.Color = Color.red;
                    break;
                case 2:
                    ptsRef1.Color = Color.yellow;
                    break;
                case 3:
                    ptsRef1.Color = Color.yellow;
                    break;
                case 4:
                    ptsRef1.Color = Color.green;
                    break;
                case 5:
                    ptsRef1.Color = Color.blue;
                    break;
                case 6:
                    ptsRef1.Color = Color.white;
                    break;
                case 7:
                    ptsRef1.Color = Color.blue;
                    break;
            }
        }
        catch (Exception)
        {
        }
    }
    public void AddTestLine(float X1, float Y1, float Z1, float X2, float Y2, float Z2, int ColorIndex = 0, float R = 1)
    {
        try
        {
            CRPP_Vector V1 = new CRPP_Vector(X1, Y1, Z1);
            CRPP_Vector V2 = new CRPP_Vector(X2, Y2, Z2);
            this.AddTestLineV(V1, V2, ColorIndex, R);
        }
        catch (Exception)
        {
        }
    }

    public virtual string GetLiftPlanFilename()
    {
        try
        {
            return "";
        }
        catch (Exception)
        {
            return "";
        }
    }

    static string CorrectFilePath(string fileName, string FullPathName)
    {
        // The path is only rewritten in the Rigging Designer sub-app. Only the first matching
        // folder name is replaced, checked in the order Sketchpad, 3DLP, IXTELIXSuite.
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            if (FullPathName.Contains("Sketchpad"))
            {
                FullPathName = FullPathName.Replace("Sketchpad", "Rigging Designer");
            }
            else if (FullPathName.Contains("3DLP"))
            {
                FullPathName = FullPathName.Replace("3DLP", "Rigging Designer");
            }
            else if (FullPathName.Contains("IXTELIXSuite"))
            {
                FullPathName = FullPathName.Replace("IXTELIXSuite", "Rigging Designer");
            }
        }

        return FullPathName;
    }

    /// <summary>
    /// Save the Lift Plan file
    /// </summary>
    public virtual void Save(string fileName = "")
    {
        try
        {
            string FullPath;
            StringBuilder SB;
            // A true result from WriteHeader means there is no usable path, so nothing is written.
            if (WriteHeader(out FullPath,
                out SB,
                fileName))
                return;

            SB.AppendLine("*** Settings");
            this.Settings.Save(ref SB, "");

            // The section order in the file is header, then Settings, then Crane, then
            // JobsiteObjects. LoadFromFile expects top-level values before any section.
            SB = WriteCrane(SB);

            if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner)
            {
                // Rigging objects are only written in the Rigging Designer sub-app. WriteCrane
                // returns early in the same case, so other sub-apps save only the header and
                // settings.
                SB = WriteRiggingObjects(SB);

                _ = IXTELIXSingleton<RiggingController>.Instance;
            }

            File.WriteAllText(FullPath, SB.ToString());

            MonoBehaviour.print("File Written: " + FullPath);
        }
        catch (Exception e)
        {
            Debug.LogError("CRPP_LiftPlan Save Error: " + e.Message + "\n" + e.StackTrace);
        }
    }

    private class UnitySun
    {
        /// <summary>
        /// Unity Sun and shadow for "Creating Rigging Pick Plans"
        /// </summary>
        public int Angle { get; set; } = 63;

        public int North { get; set; } = 117;

        /// <summary>
        /// Gives a position on a circle of radius 100, rounded to whole units. With the default
        /// North of 117 degrees: X = round(100·cos117°) = -45, Z = round(-100·sin117°) = -89.
        /// </summary>
        public int PositionX { get { return (int)Math.Round(100d * Math.Cos(Crpp_Helper.DegreesToRadians(this.North))); } }

        public int PositionZ { get { return (int)Math.Round(-100d * Math.Sin(Crpp_Helper.DegreesToRadians(this.North))); } }
    }

    /// <summary>
    /// Load a Lift Plan File
    /// </summary>
    /// <param name="LiftPlanName">Name of the lift plan file to load</param>
    /// <param name="US">User settings</param>
    public virtual void LoadFromFile(string LiftPlanName, CRPP_UserSettings US = null)
    {
        try
        {
            string[] currentFileStringArray;
            int DotPos;
            int I;

            var varName = "";
            var varValue = "";
            var strSection = "";
            int IntIndex = 0;

            bool safetyHookRiggingUsed = false;
            bool PivotHookUsed = false;
            bool legacyRiggingShackleObject = false;

            CRPP_Crane[] NewCrane = new CRPP_Crane[1];

            // These are reset before the file is checked, so a missing file still leaves the new
            // name in place and the worksheet index at -1.
            this.CurrentWorksheetIndex = -1;
            this.Name = LiftPlanName;
            string LiftPlanFilename = this.GetLiftPlanFilename();

            // The path comes from GetLiftPlanFilename, which returns an empty string in this
            // class, so this class on its own always returns here. The path must come from a
            // subclass.
            if (File.Exists(LiftPlanFilename) == false) return;

            currentFileStringArray = File.ReadAllLines(LiftPlanFilename);

            I = -1;
            while (I < currentFileStringArray.Length - 1)
            {
                I = I + 1;
                string oneLine = currentFileStringArray[I].Trim();

                // A section header can be followed directly by another header. Each section loader
                // returns the line it stopped on, and this loop runs again while that line is
                // still a "***" header, so back-to-back sections are read without going through
                // the outer loop.
                while (Utils.Left(oneLine, 3) == "***")
                {
                    // The section name is upper-cased, so header names do not depend on case. A
                    // "_N" suffix gives the array slot: "*** Crane_0" gives CRANE with index 0,
                    // and "*** JobsiteObject_3" gives JOBSITEOBJECT with index 3.
                    strSection = oneLine.Substring(oneLine.IndexOf("***") + 3).Trim().ToUpper();

                    DotPos = strSection.IndexOf("_");
                    // Only an underscore after the first character counts as an index separator. A
                    // suffix that is not numeric makes Convert.ToInt32 throw, and the outer catch
                    // ends the whole load with no message.
                    if (DotPos > 0)
                    {
                        IntIndex = Convert.ToInt32(strSection.Substring(DotPos + 1));
                        strSection = _03_Scripts.CodeConverters.StringExtensions.Left(strSection, DotPos);
                    }
                    else
                    {
                        IntIndex = 0;
                    }

                    if (strSection == "SETTINGS")
                    {
                        oneLine = this.Settings.LoadFromFile(ref currentFileStringArray, ref I);
                        // An empty return from a section loader means the file ended inside that
                        // section, so the header loop stops.
                        if (string.IsNullOrEmpty(oneLine)) break;
                    }
                    else if (strSection == "CRANE")
                    {
                        if (NewCrane.Length <= IntIndex)
                            Array.Resize(ref NewCrane, IntIndex + 1);
                        NewCrane[IntIndex] = new CRPP_Crane();
                        NewCrane[IntIndex].DataPath = this.DataPath;

                        // The flags are passed by reference and build up across every crane
                        // section in the file.
                        oneLine = NewCrane[IntIndex].LoadFromFile(ref currentFileStringArray, ref I, ref safetyHookRiggingUsed, ref legacyRiggingShackleObject, ref PivotHookUsed);
                        this.Crane = NewCrane;
                        if (string.IsNullOrEmpty(oneLine)) break;
                    }
                    else if (strSection == "JOBSITEOBJECT")
                    {
                        if (this.CRPP_JobsiteObject.Objects.Length <= IntIndex)
                            Array.Resize(ref this.CRPP_JobsiteObject.Objects, IntIndex + 1);

                        // Each loaded jobsite object creates a new scene GameObject to hold its
                        // CRPP_BaseObject component.
                        GameObject BaseObjGameObject = new GameObject();
                        CRPP_BaseObject NewObj = BaseObjGameObject.AddComponent<CRPP_BaseObject>();

                        // The line right after a JobsiteObject header must give the object type.
                        // That value is read before the object's own loader runs, because
                        // SetObjectType has to see it first. If the header is the last line, the
                        // index goes past the end and the load stops.
                        I++;
                        oneLine = currentFileStringArray[I].Trim();
                        Crpp_Helper.GetVarAndVal(oneLine, ref varName, ref varValue);
                        Shapes.SetObjectType(ref NewObj, varValue);
                        NewObj.Exists = true;
                        oneLine = NewObj.LoadFromFile(ref currentFileStringArray, ref I);
                        this.CRPP_JobsiteObject.Objects[IntIndex] = NewObj;

                        if (Shapes.GetShapeType(ref NewObj) == PossibleShapes.Text)
                        {
                            // Text objects saved without a colour get the plan's FontColor.
                            // Settings must be loaded before this point for that colour to apply.
                            if (string.IsNullOrEmpty(NewObj.strColor))
                            {
                                NewObj.SetVariable("Color", "", this.Settings.FontColor);
                            }
                        }

                        if (string.IsNullOrEmpty(oneLine)) break;
                    }
                    else
                    {
                        // An unknown section name ends the header loop. The header line itself is
                        // left in oneLine, but it is not read as a name=value pair below, because
                        // strSection is not empty.
                        break;
                    }
                }

                // Top-level name=value lines are only read before the first section header. After
                // that strSection is never cleared, so later plain lines are ignored.
                if (string.IsNullOrEmpty(strSection))
                {
                    Crpp_Helper.GetVarAndVal(oneLine, ref varName, ref varValue);
                    switch ((varName.ToLower()) ?? "")
                    {
                        case "version":
                            // The version value is parsed but not stored. A value that is not a
                            // number makes Convert.ToInt32 throw, and the whole load stops.
                            Convert.ToInt32(varValue.Trim());
                            break;

                        case "name":
                            this.Name = varValue.Trim();
                            break;

                        case "description":
                            this.Description = varValue.Trim();
                            break;

                        case "customer":
                            this.Customer = varValue.Trim();
                            break;

                        case "ispublic":
                            this.IsPublic = Convert.ToBoolean(varValue);
                            break;

                        case "curpage":
                            this.CurPage = varValue;
                            break;

                        case "prevpage":
                            this.PrevPage = varValue;
                            break;

                        case "lastfinishedpage":
                            this.LastFinishedPage = varValue;
                            break;

                        case "lastcranesearchpage":
                            this.LastCraneSearchPage = varValue;
                            break;

                        case "didquicksearch":
                            this.DidQuickSearch = Convert.ToBoolean(varValue);
                            break;

                        case "curcraneindex":
                            this.CurCraneIndex = Convert.ToInt32(varValue);
                            break;

                        case "nextcranekey":
                            this.NextCraneKey = Convert.ToInt32(varValue);
                            break;

                        case "searchcranemake":
                            this.SearchCraneMake = varValue;
                            break;

                        case "choosecranemake":
                            this.ChooseCraneMake = varValue;
                            break;

                        case "choosecranemakeandmodel":
                            this.ChooseCraneMakeAndModel = varValue;
                            break;

                        case "jobsite_firstobjectisprimary":
                            this.CRPP_JobsiteObject.FirstObjectIsPrimary = Convert.ToBoolean(varValue);
                            break;

                        case "jobsite_curobjectindex":
                            this.CRPP_JobsiteObject.CurObjectIndex = Convert.ToInt32(varValue);
                            break;

                        case "curdimension":
                            this.CurDimension = Convert.ToInt32(varValue);
                            break;

                        case "viewid":
                            this.viewID = varValue;
                            break;

                        case "viewpassword":
                            this.viewPassword = varValue;
                            break;

                        case "viewnotes":
                            this.viewNotes = varValue;
                            break;

                        case "ismulticranelift":
                            this.IsMultiCraneLift = Convert.ToBoolean(varValue);
                            break;

                        case "primarycraneindex":
                            this.PrimaryCraneIndex = Convert.ToInt32(varValue);
                            break;

                        case "nextsnapshotindex":
                            this.NextSnapshotIndex = Convert.ToInt32(varValue);
                            break;

                        default:
                            //do nothing
                            break;

                    }
                }
            }

        }
        catch (Exception)
        {

        }
    }



    private void LoadObjectIntoJobsite(CRPP_BaseObject ObjIn)
    {
        var objType = Shapes.GetShapeType(ref ObjIn);
        if (objType == PossibleShapes.Box)
        {
            // This cast gives null if the object is not a CrppPrim_Box, and the property reads
            // below would then throw.
            var RemoveThisObject = ObjIn as CrppPrim_Box;

            var Bpr = new BoxSettingsParameter
            {
                Type = "Box",
                Description = "Box",
                Parent = "Jobsite",
                ID = 1,
                strColor = RemoveThisObject.strColor,
                Transparent = false,
                Level = 0,
                Length = RemoveThisObject.Length,
                Width = RemoveThisObject.Width,
                Depth = RemoveThisObject.Depth,
                X = RemoveThisObject.X,
                Y = RemoveThisObject.Y,
                Z = RemoveThisObject.Z,
                RotationX = RemoveThisObject.RotationX,
                Rotation = RemoveThisObject.Rotation,
                Angle = RemoveThisObject.Angle,
            };
            // Y is set to half of Depth, which puts the box's centre at half its height so it
            // rests on the ground. Example: Depth 4 gives Y 2, replacing the saved Y.
            Bpr.Y = Bpr.Depth / 2;
            Bpr.ShowDepth = false;
            Bpr.ShowLength = false;
            Bpr.ShowWidth = false;

            WebCallsUtil.CreateObject(Bpr);

            return;
        }

        if (objType == PossibleShapes.Cylinder)
        {
            var RemoveThisObject = ObjIn as CrppPrim_Cylinder;

            var Bpr = new CylinderSettingsParameter
            {
                Type = "Cylinder",
                Description = "Cylinder",
                Parent = "Jobsite",
                ID = 1,
                strColor = RemoveThisObject.strColor,
                Transparent = false,
                Level = 0,
                X = RemoveThisObject.X,
                Y = RemoveThisObject.Y,
                Z = RemoveThisObject.Z,
                Rotation = RemoveThisObject.Rotation,
                RotationX = 0,
                Angle = RemoveThisObject.Angle,
                ShowSize = false,
                ShowDiameter = false,
                Size = RemoveThisObject.Size,
                Radius = RemoveThisObject.Radius
            };

            WebCallsUtil.CreateObject(Bpr);
            return;
        }
    }

    StringBuilder WriteCrane(StringBuilder SB)
    {
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp != SubApps._RiggingDesigner)
            return SB;

        RiggingController _rigging;
        _rigging = IXTELIXSingleton<RiggingController>.Instance;

        // With no active hook, no Crane section is written.
        if (_rigging.ActiveHook == null)
            return SB;

        // Gets the primary rigging object from the active hook
        HookLogic _hl = IXTELIXSingleton<RiggingController>.Instance.ActiveHook.GetComponent<HookLogic>();

        // CurCrane can be null when the crane list was not filled
        if (CurCrane == null) {
            this.Crane[0]    = new CRPP_Crane();
        }

        if (CurCrane != null) {
            // The crane takes the current rigging from the factory, replacing any rigging it
            // already had.
            CurCrane.Rigging = IXTELIXSingleton<RiggingComponentFactory>.Instance.CurrentRigging;

            // Falls back to the hook's load object when the rigging has no load. This needs the
            // hook's load to have a CRPP_BaseObject component.
            if(CurCrane.Rigging.Load == null) {
                CurCrane.Rigging.Load    = _hl.Load.GetComponent<CRPP_BaseObject>();
            }

            int I = 0;
            // Only the current crane is saved, and always as Crane_0, so on load it goes into slot
            // 0 whatever its index was before.
            SB.AppendLine("*** Crane_" + I);
            CurCrane.Save(ref SB, " ");
        }

        return SB;
    }

    bool WriteHeader(out string FullPath,
                                out StringBuilder SB,
                                string fileName)
    {
        SB = new StringBuilder();

        var varUserName     = string.Empty;
        bool varRemember    = false;

        _ = IXTELIXSingleton<RiggingController>.Instance;

        // The file is fileName.lp under persistentDataPath.
        FullPath = Application.persistentDataPath + "/" + fileName + ".lp";

        FullPath = CorrectFilePath(fileName, FullPath);
        // A path containing a backslash before ".lp", or a blank path, is treated as unusable, and
        // true tells Save to stop.
        if (FullPath.Contains("\\.lp") || String.IsNullOrEmpty(FullPath.Trim()))
        {
            return true;
        }

        SB.AppendLine("Version=1");
        // Customer and IsPublic are written from the local values here, so they are always an
        // empty name and False, not this plan's fields.
        SB.AppendLine("Customer=" + varUserName);
        SB.AppendLine("IsPublic=" + varRemember.ToString());

        SB.AppendLine("CurPage=" + this.CurPage);
        SB.AppendLine("PrevPage=" + this.PrevPage);
        SB.AppendLine("LastFinishedPage=" + this.LastFinishedPage);
        SB.AppendLine("LastCraneSearchPage=" + this.LastCraneSearchPage);
        // These keys and the ChooseCraneConfig lines are written with fixed values, and
        // LoadFromFile ignores them.
        SB.AppendLine("CurrentPage=1300");
        SB.AppendLine("LandingPage=1300");

        SB.AppendLine("DidQuickSearch=" + this.DidQuickSearch);
        SB.AppendLine("CurCraneIndex=" + this.CurCraneIndex.ToString());
        SB.AppendLine("NextCraneKey=" + this.NextCraneKey.ToString());
        SB.AppendLine("SearchCraneMake=" + this.SearchCraneMake);

        SB.AppendLine("ChooseCraneMake=" + this.ChooseCraneMake);
        SB.AppendLine("ChooseCraneMakeAndModel=" + this.ChooseCraneMakeAndModel);

        SB.AppendLine("ChooseCraneConfig=");
        SB.AppendLine("ChooseCraneConfig_CenterPinX=0");
        SB.AppendLine("ChooseCraneConfig_CenterPinY=0");
        SB.AppendLine("ChooseCraneConfig_CenterPinZ=0");
        SB.AppendLine("ChooseCraneConfig_CarrierAngle=0");
        SB.AppendLine("ChooseCraneConfig_SwingAngle=0");
        SB.AppendLine("ChooseCraneConfig_HookHeight=0");
        SB.AppendLine("ChooseCraneConfig_TowerHeight=0");

        SB.AppendLine("Jobsite_FirstObjectIsPrimary=" + this.CRPP_JobsiteObject.FirstObjectIsPrimary.ToString());

        SB.AppendLine("Jobsite_CurObjectIndex=" + this.CRPP_JobsiteObject.CurObjectIndex.ToString());
        SB.AppendLine("CurDimension=" + this.CurDimension.ToString());

        SB.AppendLine("viewID=" + this.viewID);
        SB.AppendLine("viewPassword=" + this.viewPassword);
        SB.AppendLine("viewNotes=" + this.viewNotes);

        //Write Multi-Crane Flag
        SB.AppendLine("IsMultiCraneLift=" + this.IsMultiCraneLift.ToString());
        // PrimaryCraneIndex is only written for multi-crane lifts. On load, a plan without it
        // keeps whatever value the field already had.
        if (this.IsMultiCraneLift)
        {
            SB.AppendLine("PrimaryCraneIndex=" + this.PrimaryCraneIndex.ToString());
        }
        SB.AppendLine("NextSnapshotIndex=" + this.NextSnapshotIndex.ToString());

        return false;
    }

    StringBuilder WriteRiggingObjects(StringBuilder SB)
    {
        var written = 0;

        List<RiggingLayer> riggingLayers = IXTELIXSingleton<RiggingController>.Instance.ActiveHookRiggingList;

        if (riggingLayers is null) return SB;

        if (riggingLayers.Count <= 0) return SB;

        List<GameObject> allRiggingObjects = new List<GameObject>();

        GetRiggingObjectsAsGameObjects(riggingLayers, allRiggingObjects);

        // Replaces the jobsite object array with the rigging objects. Entries without a
        // CRPP_BaseObject stay null and are skipped below.
        this.CRPP_JobsiteObject.Objects = new CRPP_BaseObject[allRiggingObjects.Count];
        for (int i = 0; i < allRiggingObjects.Count; i++)
        {
            CRPP_BaseObject ob = allRiggingObjects[i].GetComponent<CRPP_BaseObject>();
            if (ob == null) continue;

            this.CRPP_JobsiteObject.Objects[i] = ob;
        }
        var loopTo = this.CRPP_JobsiteObject.Objects.Length;
        for (var I = 0; I < loopTo; I++)
        {
            if (this.CRPP_JobsiteObject.Objects[I] != null && this.CRPP_JobsiteObject.Objects[I].Exists)
            {
                written += 1;

                // Section numbers count only the objects actually written and start at 1, so on
                // load slot 0 of Objects is left empty.
                SB.AppendLine("*** JobsiteObject_" + written);
                this.CRPP_JobsiteObject.Objects[I].Save(ref SB, " ");
            }
        }

        return SB;
    }

    /// <summary>
    /// Flattens every layer's objects into one list in layer order, skipping layers that are null
    /// or empty. The output list is appended to, not cleared.
    /// </summary>
    internal static void GetRiggingObjectsAsGameObjects(List<RiggingLayer> riggingLayers, List<GameObject> allRiggingObjects)
    {
        foreach (RiggingLayer layer in riggingLayers)
        {
            if (layer.LayerObjects != null && layer.LayerObjects.Count > 0)
            {
                foreach (BaseLogic logic in layer.LayerObjects)
                {
                    allRiggingObjects.Add(logic.gameObject);
                }
            }
        }
    }

    private StringBuilder WriteJobsiteObjects(StringBuilder SB)
    {
        var written = 0;

        List<BasicObjectLogic> jobsiteObjectst = Jobsite.Instance.GetAllBasicLogics();

        // Same numbering as for rigging objects: slots are 1-based, and entries that are missing
        // or do not exist are skipped.
        this.CRPP_JobsiteObject.Objects = new CRPP_BaseObject[jobsiteObjectst.Count];
        for (int i = 0; i < jobsiteObjectst.Count; i++)
        {
            CRPP_BaseObject ob = jobsiteObjectst[i].GetComponent<CRPP_BaseObject>();
            if (ob == null) continue;

            this.CRPP_JobsiteObject.Objects[i] = ob;
        }
        var loopTo = this.CRPP_JobsiteObject.Objects.Length;
        for (var I = 0; I < loopTo; I++)
        {
            if (this.CRPP_JobsiteObject.Objects[I] != null && this.CRPP_JobsiteObject.Objects[I].Exists)
            {
                written += 1;
                SB.AppendLine("*** JobsiteObject_" + written);
                this.CRPP_JobsiteObject.Objects[I].Save(ref SB, " ");
            }
        }

        return SB;
    }




    public enum LiftMode
    {
        None = 0,
        TandemTravel = 1,
        TandemBoom = 2,
        TrailTravel = 3,
        TrailBoom = 4,
    }

    public struct SnapshotCrane
    {
        public bool BoomLengthIsIntermediate;           // is the boom length not an exact 6.7

        public CRPP_LiftPlan.LiftMode LiftMode;

        #region Rigging Settings
        public float Rig_LoadRotation;                  // z, on the ground is x/y and rotates the entire crane - Haul path is input of this
        public bool Rig_LoadRotatesWithBoom;            // decide if the load rotates with the boom or is independant of the boom and rigging, the default is it is independant, what is playing here is maybe tilt/rotator and we are rotating something different from the boom, but just starting out simple, so it is independant
        public float Rig_LoadAngle;                     // the angle of the boom hoist

        //Rigging That depends on the combination of the Crane's pin and boom and the load's landing surface
        public float Rig_LoadLocationX;                 // x,y,z of the load on the ground, to figure out our pads
        public float Rig_LoadLocationY;
        public float Rig_LoadLocationZ;

        public bool Rig_TiltUpLoad;                    // if the load is tilted up from its land location
        public int Rig_TiltUpPoint;                    // point to use on a multi-point configuration

        //Height Stuff
        public float Rig_RiggingRotation;               // the rotation of the sling (in space) to the attachment point (in space) -- we may not use this, because it is dependent on where we start to predict, for example rigging stack-on, predict along a vector 
        public float Rig_OffsetX;                       // this is the delta from the boom tip to the attachment point
        public float Rig_OffsetY;
        public float Rig_OffsetZ;
        public float Rig_Slant;
        #endregion
    }

    public struct SnapshotType
    {
        public string Name;                                         // name, can be as simple as a number, something to find it easy later
        public CRPP_LiftPlan.SnapshotCrane[] Crane;                 // end state of everything we need for a snapshot
    }

    public struct TestPointType
    {
        public CRPP_Vector V;
        public float R;
        public Color Color;
    }

    public struct TestLineType
    {
        public CRPP_Vector V1;
        public CRPP_Vector V2;
        public float R;
        public Color Color;
    }

    public enum ZoomOptions
    {
        CraneAndLoad = 0,
        All = 1,
        CarrierAndLoad = 2,
        Crane = 3,
        Carrier = 4,
        Load = 5,
        CurRiggingLeg = 6,
        Jobsite = 7,
        JobsiteAndLoad = 8,
        SearchSetup = 9
    }
    #endregion
    #endregion
}
