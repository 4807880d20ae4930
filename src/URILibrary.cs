/*
 * Builds the absolute URL strings the client uses for its server calls. Each one appends a fixed
 * path and query to a host picked by GetHost or GetRemoteHost. The host depends on the static
 * switches useLocal and useRemoteDev and on the active sub-app read from DoNotDestroyData, so
 * changing any of these changes every URL built afterward. Most plan-specific builders append the
 * shared CurrentLiftPlanID, so it has to be set before they are called. Argument values are
 * inserted verbatim. A few members send crane and load positions through WebCallsUtil, and the
 * search-settings pair fetches settings through CommLineOut and runs them as a command.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using System.Linq;
using LitJson;
using Sirenix.Utilities;

public static class URILibrary
{
    /// <summary>
    /// Starts as "", so a builder called before any plan ID is assigned yields a URL ending in
    /// "LiftPlanID=" with nothing after it.
    /// </summary>
    private static string currentLiftPlanID = "";

    /// <summary>
    /// The explicit integers are what CreateLiftPlan and OpenLiftPlan send as the UnityBuild query
    /// value through an int cast, so renumbering a member changes what the server receives.
    /// </summary>
    public enum UnityBuildOption : int
    {
        WebPlayer_Stable = 0,  //Do not change
        WebPlayer_Beta = 1,  //Do not change
        WebPlayer_Development = 2,  //Do not change
        WebGL_Stable = 3,  //Do not change
        SVG = 4,  //Do not change
        WebGL_Beta = 5,
        WebGL_Development = 6,
        WebGL_LowMemory = 7,
        iOS = 50,
        Android = 51,
        WindowsApp = 52,
        DetachedView = 88, //Do not change
        VirtualReality = 89, //Do not change
    }

    /// <summary>
    /// This specified what will be used for the unityBuildOption parameter in the web request URLs
    /// </summary>
    public static URILibrary.UnityBuildOption unityBuildOption
    {
        get
        {
            // Fixed to WindowsApp, so every UnityBuild parameter built here carries 52.
            return URILibrary.UnityBuildOption.WindowsApp;
        }
    }

    /// <summary>
    /// Read by nearly every builder below. The setter stores any value without checks; null
    /// concatenates as an empty string, giving the same "LiftPlanID=" tail as the initial "".
    /// </summary>
    public static string CurrentLiftPlanID
    {
        get { return currentLiftPlanID; }
        set { currentLiftPlanID = value; }
    }

    private const string localHost = "http://localhost:59513";
    private const string remoteHost = "https://www.craneapp.example";
    private const string remoteHostDev = "https://www.craneapp-dev.example";
   
    /// <summary>
    /// GetHost checks useLocal first, so when both flags are true the local host wins and
    /// useRemoteDev has no effect on GetHost.
    /// </summary>
    public static bool useLocal = false;
    public static bool useRemoteDev = false;

    /// <summary>
    /// Example: useLocal false, useRemoteDev true and a sub-app other than _RiggingDesigner gives
    /// the dev remote host. The same flags with _RiggingDesigner active give the main remote host.
    /// </summary>
    public static string GetHost()
    {
        if (useLocal)
        {
            return localHost;
        }
        else
        {
            return GetRemoteHost();
        }
    }
    /// <summary>
    /// Passing ignoreRemoteDev as true forces the main remote host even when useRemoteDev is set.
    /// </summary>
    public static string GetRemoteHost(bool ignoreRemoteDev = false)
    {
        // Because of short-circuit evaluation, DoNotDestroyData.Instance is read only when
        // useRemoteDev is true and ignoreRemoteDev is false.
        if ((useRemoteDev && !ignoreRemoteDev) && DoNotDestroyData.Instance.ActiveSubApp != SubApps._RiggingDesigner)
        {
            return remoteHostDev;
        }
        else
        {
            return remoteHost;
        }
    }
    /// <summary>
    /// Returns the local constant whatever useLocal holds, unlike GetHost.
    /// </summary>
    public static string GetLocalHost
    {
        get { return localHost; }
    }

    public static string CreateLiftPlan(string liftPlanName, string description, string customer)
    {
        // Example: names "A", "B", "C" give host +
        // "/API/Plan/CreateLiftPlan?LiftPlanName=A&LiftPlanDescription=B&LiftPlanCustomer=C&UnityBuild=52".
        return GetHost() + "/API/Plan/CreateLiftPlan?LiftPlanName="+liftPlanName+ "&LiftPlanDescription=" + description + "&LiftPlanCustomer=" + customer + "&UnityBuild="+((int)unityBuildOption);
    }

    public static string OpenLiftPlan(string liftPlanName)
    {
        return GetHost() + "/API/Plan/OpenLiftPlan?LiftPlanName=" + liftPlanName + "&UnityBuild=" + ((int)unityBuildOption);

    }

    /// <summary>
    /// Takes the plan ID as an argument instead of reading CurrentLiftPlanID, so it can address a
    /// plan other than the current one.
    /// </summary>
    public static string CloseLiftPlan(string liftPlanID)
    {
        return GetHost() + "/API/Plan/CloseLiftPlan?LiftPlanID=" + liftPlanID; 
    }

    /// <summary>
    /// Returns exactly what GetAllPlansListURI returns, including its sub-app branch.
    /// </summary>
    public static string GetRecentPlansListURI()
    {
        return GetAllPlansListURI();
    }

    public static string GetAllPlansListURI()
    {
        // The rigging sub-app lists rigging plans from a different API path than the lift-plan
        // list.
        if (DoNotDestroyData.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            return GetHost() + "/API/TDLP/RiggingPlans";
        }
        else
        {
            return GetHost() + "/API/Plan/LiftPlans";
        }
    }

    /// <summary>
    /// Both branches end in a query string, which the overload below relies on when it appends
    /// "&amp;"-prefixed parameters.
    /// </summary>
    public static string GetPlanURI(string planName)
    {
        string uri = "";
        if (DoNotDestroyData.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            uri = GetHost() + "/API/TDLP/RiggingPlan?RiggingPlanName=" + planName;
        }
        else
        {
            uri = GetHost() + "/api/tdlp/liftplan?liftplanname=" + planName;
        }
        return uri;
    }

    public static string GetPlanURI(string planName, string description, string customer, bool isPublic = false)
    {
        // Example, outside the rigging sub-app: ("P", "D", "C") gives host +
        // "/api/tdlp/liftplan?liftplanname=P&Description=D&Customer=C&IsPublic=False".
        // bool.ToString yields "False" or "True".
        return GetPlanURI(planName).Description(description).Customer(customer).IsPublic(isPublic);
    }

    public static string UploadLiftPlanForPrintOut(string liftPlanName)
    {
        return GetHost() + "/api/tdlp/LiftPlanForPrintout?LiftPlanName=" + liftPlanName;
    }

    public static string OpenLiftPlanPrintPage(string userName, string liftPlanName)
    {
        // Identifies the plan by user name and plan name, whereas Open3DLPLiftPlanPrintPage points
        // at the same page by CurrentLiftPlanID.
        return GetHost() + "/Print/LiftPlan.aspx?username=" + userName + "&liftplanname="+liftPlanName;
    }

    public static string OpenLoadChartPrintPage(string userName, string liftPlanName)
    {
        return GetHost() + "/Print/PrintLoadChart.aspx?username=" + userName + "&liftplanname="+liftPlanName;
    }

    public static string Open3DLPLiftPlanPrintPage()
    {
        return GetHost() + "/Print/LiftPlan.aspx?LiftPlanID=" + CurrentLiftPlanID;
    }
    
    public static string PrintSetup()
    {
        return GetHost() + "/API/Plan/PrintSetup?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string PrintCapture()
    {
        return GetHost() + "/API/Plan/PrintCapture?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string OpenRiggingListPrintPage()
    {
        return GetHost() + "/Print/RiggingList.aspx?LiftPlanID=" + CurrentLiftPlanID;
    }

    /// <summary>
    /// Overload of the two-argument OpenLoadChartPrintPage that selects the plan by
    /// CurrentLiftPlanID instead of user and plan name.
    /// </summary>
    public static string OpenLoadChartPrintPage()
    {
        return GetHost() + "/Print/PrintLoadChart.aspx?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string OpenCraneLoadsPrintPage()
    {
        return GetHost() + "/Print/PrintCraneLoads.aspx?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string OpenCraneLoadTutorialPage()
    {
        // A fixed absolute address that does not go through GetHost, so useLocal and useRemoteDev
        // do not affect it.
        return "https://www.craneapp.example/Tutorials/tutCraneLoads.aspx";
    }

    public static string OpenCraneMatPrintPage()
    {
        return GetHost() + "/Print/PrintMat.aspx?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string OpenCriticalLiftWorkSheetPrintPage()
    {
        return GetHost() + "/Print/WorkSheet.aspx?LiftPlanID=" + CurrentLiftPlanID;
    }

    // Search =========================================
    public static string SearchSetupPg1()
    {
        return GetHost() + "/API/Plan/SearchSetupPg1?LiftPlanID=" + CurrentLiftPlanID;
    }
    public static string SearchSetupPg2()
    {
        return GetHost() + "/API/Plan/SearchSetupPg2?LiftPlanID=" + CurrentLiftPlanID;
    }
    public static string SearchSetupPg3()
    {
        return GetHost() + "/API/Plan/SearchSetupPg3?LiftPlanID=" + CurrentLiftPlanID;
    }
    public static string SearchResults()
    {
        return GetHost() + "/API/Plan/SearchResults?LiftPlanID=" + CurrentLiftPlanID;
    }


    // Account/Preferences =============================
    public static string AccountInfo(string UserAccount = "")
    {
        // A null or empty UserAccount drops the query string entirely instead of sending an empty
        // UserAccount value.
        if (string.IsNullOrEmpty(UserAccount))
            return GetHost() + "/API/TDLP/AccountInfo";
        return GetHost() + "/API/TDLP/AccountInfo?UserAccount=" + UserAccount;
    }

    public static string AccountNew()
    {
        return GetHost() + "/API/TDLP/AccountNew";
    }

    public static string AccountDelete()
    {
        return GetHost() + "/API/TDLP/AccountDelete";
    }

    public static string AccountPreferences()
    {
        return GetHost() + "/API/Plan/Acct_Preferences?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string SettingsURI()
    {
        return GetHost() + "/API/Plan/Settings?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string SettingsEditedURI()
    {
        return GetHost() + "/API/Plan/SettingEdited?LiftPlanID=" + CurrentLiftPlanID;
    }

    /// <summary>
    /// Like CloseLiftPlan, takes the plan ID as an argument instead of using CurrentLiftPlanID.
    /// </summary>
    public static string LiftSimulation(string liftPlanID)
    {
        return GetHost() + "/API/Plan/LiftSimulation?LiftPlanID=" + liftPlanID;
    }

    public static string TiltUpLift()
    {
        return GetHost() + "/API/Plan/TiltUpLift?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string LoadParmsURI()
    {
        return GetHost() + "/API/Plan/LoadProps?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string CraneMatsURI()
    {
        return GetHost() + "/API/Plan/CraneMats?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string TopAndBottomBarURI()
    {
        return GetHost() + "/API/Plan/TopAndBottomBar?LiftPlanID=" + CurrentLiftPlanID;
    }


    public static string CraneDimension()
    {
        return GetHost() + "/API/Plan/CraneDimensions?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string LoadDimensions()
    {
        return GetHost() + "/API/Plan/LoadDimensions?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string ObstructionDimensions()
    {
        return GetHost() + "/API/Plan/ObstructionDimensions?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string SetCurrentObstruction()
    {
        return GetHost() + "/API/Plan/SetCurrentObstruction?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string OtherDimensions()
    {
        return GetHost() + "/API/Plan/OtherDimensions?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string SetCurrentDimension()
    {
        return GetHost() + "/API/Plan/SetCurrentDimension?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string AddDimension()
    {
        return GetHost() + "/API/Plan/AddDimension?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string DeleteCurrentDimension()
    {
        return GetHost() + "/API/Plan/DeleteDimension?LiftPlanID=" + CurrentLiftPlanID;
    }


    public static string CraneConfiguration()
    {
        return GetHost() + "/API/Plan/CraneConfiguration?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string OpenLoadChart()
    {
        return GetHost() + "/API/Plan/OpenLoadChart?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string QuickCraneSetup()
    {
        return GetHost() + "/API/Plan/QuickLoadWeight?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string SetLoadType()
    {
        return GetHost() + "/API/Plan/LoadType?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string QuickLiftSetupPg1()
    {
        return GetHost() + "/API/Plan/QuickLiftSetupPg1?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string SetRiggingType()
    {
        return GetHost() + "/API/Plan/RiggingType?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string QuickLiftSetupPg2()
    {
        return GetHost() + "/API/Plan/QuickLiftSetupPg2?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string SetJobsiteType()
    {
        return GetHost() + "/API/Plan/JobsiteType?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string QuickLiftSetupPg3()
    {
        return GetHost() + "/API/Plan/QuickLiftSetupPg3?LiftPlanID=" + CurrentLiftPlanID;
    }


    public static string QuickLiftSetupPg4()
    {
        return GetHost() + "/API/Plan/QuickLiftSetupPg4?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string SetObstructionTypes()
    {
        return GetHost() + "/API/Plan/ObstructionTypes?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string QuickLiftSetupPg5()
    {
        return GetHost() + "/API/Plan/QuickLiftSetupPg5?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string GenerateSearchResults()
    {
        return GetHost() + "/API/Plan/GenerateSearchResults?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string ImportLiftPlanSettings()
    {
        return GetHost() + "/API/Plan/ImportLiftPlanSettings?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string ImportLiftPlan()
    {
        return GetHost() + "/API/Plan/ImportLiftPlan?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string ImportRiggingSettings()
    {
        return GetHost() + "/API/Plan/ImportRiggingSettings?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string ImportRigging()
    {
        return GetHost() + "/API/Plan/ImportRigging?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string ImportSketchSettings()
    {
        return GetHost() + "/API/Plan/ImportSketchSettings?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string ImportSketch()
    {
        return GetHost() + "/API/Plan/ImportSketch?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string ShareSketchPlan()
    {
        return GetHost() + "/API/Plan/ShareSketchPlan?LiftPlanID=" + CurrentLiftPlanID;
    }


    public static string LiftPlanInfo()
    {
        return GetHost() + "/API/Plan/LiftPlanInfo?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string AdvancedLiftSetupPg3()
    {
        return GetHost() + "/API/Plan/AdvancedLiftSetupPg3?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string AdvancedLiftSetupPg4()
    {
        return GetHost() + "/API/Plan/AdvancedLiftSetupPg4?LiftPlanID=" + CurrentLiftPlanID;
    }


    public static string CustomRigging()
    {
        return GetHost() + "/API/Plan/CustomRigging?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string ToggleShowRiggingDimensions()
    {
        return GetHost() + "/API/Plan/ToggleShowRiggingDetails?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string LoadChart()
    {
        return GetHost() + "/API/Plan/LoadChart?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string CraneLoads()
    {
        return GetHost() + "/API/Plan/CraneLoads?LiftPlanID=" + CurrentLiftPlanID;
    }

    #region Lift Settings
    public static string MultiCraneLift()
    {
        return GetHost() + "/API/Plan/MultiCraneLift?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string MultiCraneLiftSwapXZ()
    {
        return GetHost() + "/API/Plan/MultiCraneLiftSwapXZ?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string MultiCraneLiftSwapZCylinder()
    {
        return GetHost() + "/API/Plan/MultiCraneLiftSwapZCylinder?LiftPlanID=" + CurrentLiftPlanID;
    }
    #endregion

    public static string LiftSummary()
    {
        return GetHost() + "/API/Plan/LiftSummary?LiftPlanID=" + CurrentLiftPlanID;
    }

    /// <summary>
    /// The image path is appended to the host with no separator added, so it is expected to start
    /// with "/". The same applies to GBPResultsImage below.
    /// </summary>
    public static string CraneLoadsResultsImage(string image)
    {
        return GetHost() + image;
    }

    public static string GBPResultsImage(string image)
    {
        return GetHost() + image;
    }

    public static string RiggingHardware()
    {
        return GetHost() + "/API/Plan/RiggingHardware?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string RiggingHardwareLegSelected()
    {
        return GetHost() + "/API/Plan/RiggingHardwareLegSelected?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string OpenCraneLoadWithCalculations()
    {
        return GetHost() + "/Print/CraneLoadCalcs.aspx?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string ExportPlan()
    {
        return GetHost() + "/API/Plan/ExportPlan?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string SnapShot()
    {
        return GetHost() + "/API/Plan/SnapShot?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string VideoSnapShot()
    {
        return GetHost() + "/API/Plan/Video?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string ShareLiftPlan()
    {
        return GetHost() + "/API/Plan/ShareLiftPlan?LiftPlanID=" + CurrentLiftPlanID;
    }

    /// <summary>
    /// Uses the given link ID, not the current plan, so it works without an open plan.
    /// </summary>
    public static string ShareLink(string linkID)
    {
        return GetHost() + "/View2.aspx?id=" + linkID;
    }

    public static string SupportEmail()
    {
        return GetHost() + "/API/Plan/SupportEmail?LiftPlanID=" + CurrentLiftPlanID;
    }

    // ---------------------
    public static string CurrentWorksheet()
    {
        return GetHost() + "/API/Plan/CurrentWorksheet?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string WorksheetData()
    {
        return GetHost() + "/API/Plan/WorksheetData?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string CreateWorksheet()
    {
        return GetHost() + "/API/Plan/CreateWorksheet?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string DeleteCurrentWorksheet()
    {
        return GetHost() + "/API/Plan/DeleteWorksheet?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string ResetWorksheet()
    {
        return GetHost() + "/API/Plan/ResetWorksheet?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string UploadImage()
    {
        return GetHost() + "/API/Plan/UploadImage?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string ObjectImage()
    {
        return GetHost() + "/API/Plan/ObjectImage?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string LoadImage(string filename)
    {
        // The local branch builds the path from DoNotDestroyData.username. The remote branch uses
        // Account.username_LiftPlans, so the two modes can point at different user folders.
        if (useLocal)
        {
            // IsNullOrWhitespace comes from Sirenix.Utilities. A null or blank filename skips the
            // trimming and is concatenated as-is.
            if (filename.IsNullOrWhitespace() == false)
            {
                int lastDirectorySlashPosition = filename.LastIndexOf('/');
                // Keeps only the last path segment. Example: "imgs/a.png" becomes "a.png". The
                // test is > 0, so a single slash at index 0 is not stripped and "/a.png" stays
                // unchanged.
                if (lastDirectorySlashPosition > 0)
                    filename = filename.Substring(lastDirectorySlashPosition + 1);
            }
            return GetHost() + "/Upload/" + DoNotDestroyData.Instance.username + "/" + filename;
        }
        else
        {
            // A filename that already contains either remote host name is treated as a full URL
            // and returned unchanged, and null is returned as null. Anything else is placed under
            // the remote host's upload folder for the account.
            if (filename != null && filename.Contains("www.craneapp.example") == false && filename.Contains("www.craneapp-dev.example") == false)
                return GetRemoteHost() + "/Upload/" + DoNotDestroyData.Instance.Account.username_LiftPlans + "/" + filename;
            else
                return filename;
        }
    }

    public static string LoadArrow(string filename)
    {
        // Unlike LoadImage, the local branch uses the filename without trimming directories.
        if (useLocal)
        {
            return GetHost() + "/Images/Arrows/" + filename;
        }
        else
        {
            // Returns null or a name containing the main remote host name unchanged. Every other
            // name is prefixed with the remote host's arrows folder.
            if (filename != null && filename.Contains("www.craneapp.example") == false)
                return GetRemoteHost() + "/Images/Arrows/" + filename;
            else
                return filename;
        }
    }

    public static string BuildingSettings()
    {
        return GetHost() + "/API/Plan/BuildingSettings?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string SearchChooseCrane()
    {
        return GetHost() + "/API/Plan/SearchChooseCrane?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string SearchChooseMake()
    {
        return GetHost() + "/API/Plan/SearchChooseMake?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string LatestVersion()
    {
        return GetHost() + "/API/Plan/AppVersioning?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string StandaloneInstaller()
    {
        return GetHost() + "/Download/ProductSuite/IXTELIX Product Suite.exe";
    }

    public static string Purchased3DObjects()
    {
        return GetHost() + "/API/Plan/PurchasedObjectInfo?LiftPlanID=" + CurrentLiftPlanID;
    }

    /// <summary>
    /// Produces a fragment beginning with "&amp;", so it can only be appended to a URL that already
    /// has a query string.
    /// </summary>
    private static string UserName()
    {
        return "&username=" + DoNotDestroyData.Instance.username;
    }

    /// <summary>
    /// Reads the name from the session manager's current lift plan, so that plan must exist when
    /// this is called.
    /// </summary>
    private static string LiftPlanName()
    {
        return "&liftplanname=" + IXTELIXSessionManager.Instance.CurrentLiftPlan.Name;
    }

    /// <summary>
    /// This and the following helpers are private extension methods, usable only inside this class.
    /// Each prepends "&amp;", so the receiver must already contain "?".
    /// </summary>
    private static string Description(this string uri, string description)
    {
        return uri + "&Description=" + description;
    }

    private static string Customer(this string uri, string customer)
    {
        return uri + "&Customer=" + customer;
    }

    private static string IsPublic(this string uri, bool isPublic)
    {
        // Produces "True" or "False" from bool.ToString.
        return uri + "&IsPublic=" + isPublic.ToString();
    }

    private static string LiftPlanName(this string uri, string liftPlanName)
    {
        return uri + "&liftplanname=" + liftPlanName;
    }

    #region Unknowns

    public static string TiltUpOpenings()
    {
        return GetHost() + "/API/Plan/TiltUpOpenings?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string UserSettings()
    {
        return GetHost() + "/API/Plan/UserSettings";
    }

    public static string AssetVersion()
    {
        // Ends with "AssetName=" and no value, so the caller appends the asset name.
        return GetHost() + "/API/TDLP/UnityAssetVersion?AssetName=";
    }

    public static string RiggingHardwareTableArray()
    {
        return GetHost() + "/API/Plan/RiggingHardwareArray?LiftPlanID=" + CurrentLiftPlanID;
    }

    #endregion

    public static string AppSettings()
    {
        return GetHost() + "/API/Plan/AppSettings?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string AccountPreferencesAppSettings()
    {
        return GetHost() + "/API/Plan/AppPreferences?LiftPlanID=" + CurrentLiftPlanID;                
    }

    public static string LiftChartRadius()
    {
        return GetHost() + "/API/Plan/GetCapacityRadius?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string UpdateLiftPlanURI()
    {
        return GetHost() + "/api/plan/UpdateLiftPlan?LiftPlanID=" + CurrentLiftPlanID;
    }
    
    /// <summary>
    /// Uses the remoteHost constant directly, bypassing useLocal and useRemoteDev. Example: "Box"
    /// gives remoteHost + "/Unity_WSA/Objects/Box.unity3d".
    /// </summary>
    public static string GetDTOImageFullURL(string objectName)
    {
        string scriptName = GetPlatformCategory();
        return remoteHost + "/" + scriptName + "/Objects/" + objectName + ".unity3d";
    }

    public static string GetObjectsDTO_URL()
    {
        return GetHost() + "/api/tdlp/objects";
    }

    public static string GetRiggingHardwareDTOModels_URL()
    {
        return GetHost() + "/api/tdlp/rigginghardware";
    }

    /// <summary>
    /// False only while the rigging sub-app is active; every other sub-app reports true.
    /// </summary>
    public static bool RequiresServer
    {
        get
        {
            if (DoNotDestroyData.Instance.ActiveSubApp == SubApps._RiggingDesigner)
                return false;

            return true;

        }
    }

    public static string PostSessionID()
    {
        string username = DoNotDestroyData.Instance.username;
        string sessionID = DoNotDestroyData.Instance.sessionID;
        // Sends both the username and the session ID, while GetSessionID below builds the same
        // endpoint with the username only.
        return GetHost() + "/API/TDLP/AppLogin" + "?username=" + username + "&sessionID=" + sessionID;
    }

    public static string GetSessionID()
    {
        string username = DoNotDestroyData.Instance.username;
        return GetHost() + "/API/TDLP/AppLogin" + "?username=" + username;
    }

    public static string SendGalraTixSession(bool isActive)
    {
        // The flag is sent as "True" or "False" from bool.ToString.
        return GetHost() + "/API/TDLP/GalraTixSession" + "?LiftPlanID=" + CurrentLiftPlanID + "&GalraTixActive=" + isActive.ToString();
    }

    public static string GetPlatformName()
    {
        return "_StandaloneWindows.unity3D";
    }


    public static string GetPlatformCategory()
    {
        return "Unity_WSA";
    }

    public static string ProductSuiteNews
    {
        get
        {
            // Ends with "product=" and no value, so the caller appends the product.
            return GetHost() + "/api/tdlp/news?product=";
        }
    }

    public static string GetCraneDescriptions()
    {
        return GetHost() + "/api/Plan/CraneDescriptions?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string GetCraneControls()
    {
        return GetHost() + "/api/Plan/LVUserSetControls?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string GetCraneCharts()
    {
        return GetHost() + "/api/Plan/LoadChartArray?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string GetLVCabName()
    {
        return GetHost() + "/api/Plan/GetGalraTixCab?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string JobsiteInfo()
    {
        return GetHost() + "/api/Plan/JobsiteInfo?LiftPlanID=" + CurrentLiftPlanID;
    }
    
    public static string SearchSettings()
    {
        return GetHost() + "/api/Plan/GetSearchSettings?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static string GetRiggingAssetURL(string graphicFilename)
    {
        // Uses GetRemoteHost rather than GetHost, so asset URLs stay remote even when useLocal is
        // set.
        return GetRemoteHost() + "/Unity_PC/Rigging/" + graphicFilename + ".unity3d";
    }

    public static string GetJobsiteObjectsAssetURL(string graphicFilename)
    {
        return GetRemoteHost() + "/Unity_PC/Objects/" + graphicFilename + ".unity3d";
    }
    
    /// <summary>
    /// Reverses GetJobsiteObjectsAssetURL. Example: the URL built for "Crate" returns "Crate".
    /// </summary>
    public static string GetJobsiteObjectsAssetFileName(string url)
    {
        // The prefix is rebuilt from the current useRemoteDev flag and sub-app. If those changed
        // since the URL was built, the prefix does not match and the host stays in the result.
        string path = GetRemoteHost() + "/Unity_PC/Objects/";
        // string.Replace removes every occurrence of ".unity3d", not only the trailing one. A null
        // url throws because Replace is called on it.
        return url.Replace(path, "").Replace(".unity3d", "");
    }

    #region Vert Textures

    /// <summary>
    /// Produces the same URL as GetVertTexture below for the same vertID.
    /// </summary>
    public static string VertTexture(string vertID)
    {
        var qmark = "/API/Plan/VertTexture?LiftPlanID="+ CurrentLiftPlanID + "&VertID=" + vertID;
        return GetHost() + qmark;
    }

    public static string GetVertTexture(string vertID)
    {
        var qmark = "/API/Plan/VertTexture?LiftPlanID="+ CurrentLiftPlanID + "&VertID=" + vertID;
        return GetHost() + qmark;
    }

    #endregion

    public static void SetCraneLocationForSearch(float x1, float x2, float y, float z)
    {
        // Wraps four name/value pairs from CreateParamNoBrackets in braces and sends them by name
        // through ExternalCall. The floats are converted with ToString here, whereas
        // SetCraneLocation passes the numbers themselves.
        string command = "{" + WebCallsUtil.CreateParamNoBrackets("X1", x1.ToString()) + "," + WebCallsUtil.CreateParamNoBrackets("X2", x2.ToString()) + "," + WebCallsUtil.CreateParamNoBrackets("Y", y.ToString()) + "," + WebCallsUtil.CreateParamNoBrackets("Z", z.ToString()) + "}";
        WebCallsUtil.ExternalCall("SetCraneLocationForSearch", command);
    }

    public static void SetCraneLocation(int ID, float x, float y, float z)
    {
        // Passes the int ID and the raw floats to CreateParamNoBrackets, then sends the
        // brace-wrapped string as "SetCraneLocation".
        string command = "{" + WebCallsUtil.CreateParamNoBrackets("ID", ID) + "," + WebCallsUtil.CreateParamNoBrackets("CraneX", x) + "," + WebCallsUtil.CreateParamNoBrackets("CraneY", y) + "," + WebCallsUtil.CreateParamNoBrackets("CraneZ", z) + "}";
        WebCallsUtil.ExternalCall("SetCraneLocation", command);
    }

    public static void SetLoadLocationForSearch(float x, float y, float z)
    {
        string command = "{" + WebCallsUtil.CreateParamNoBrackets("X", x.ToString()) + "," + WebCallsUtil.CreateParamNoBrackets("Y", y.ToString()) + "," + WebCallsUtil.CreateParamNoBrackets("Z", z.ToString()) + "}";
        WebCallsUtil.ExternalCall("SetLoadLocationForSearch", command);
    }

    public static string SetCraneAndLoadLocation()
    {
        return GetHost() + "/API/Plan/SetCraneAndLoadLocation?LiftPlanID=" + CurrentLiftPlanID;
    }

    public static void EditLoad(float x, float y, float z)
    {
        // Packs the three coordinates into a Vector3 and hands them to WebCallsUtil.EditLoad. It
        // builds no URL.
        WebCallsUtil.EditLoad(new Vector3(x, y, z));
    }

    #region Search Settings
    public static void GetSearchSettings()
    {
        var commLineOut = CommLineOut.Instance;
        // Passes the SearchSettings URL together with a callback to ReceiveDataFromServer. The
        // callback forwards the response string to SearchSettingsCommand.
        commLineOut.ReceiveDataFromServer(SearchSettings(), (s) => SearchSettingsCommand(s));
    }

    private static void SearchSettingsCommand(string commandData)
    {
        // Deserializes the response JSON with LitJson. Malformed data makes JsonMapper throw, and
        // nothing here catches that exception.
        var settingsDTO = JsonMapper.ToObject<SearchSettingsParameter>(commandData);
        var command = new SearchSettingsCommand(settingsDTO);
        // The command is created and executed immediately for each response. No reference to it is
        // kept after Execute returns.
        command.Execute();
    }
    #endregion
}
