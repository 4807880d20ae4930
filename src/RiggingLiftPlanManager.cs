/*
 * Handles lift plan traffic with the server: listing, fetching, saving, printing, deleting,
 * creating, opening and closing plans, and uploading sketchpad images. Every request goes through
 * the CommLineOut singleton, and each reply comes back to the matching callback here. The open
 * plan's ID is kept in currentLiftPlanID and copied into URILibrary.CurrentLiftPlanID on create or
 * open. A non-empty ID counts as a loaded plan and is closed on the server when another plan opens
 * or this component is destroyed. Opening waits for the jobsite to empty before the open request
 * is sent.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Battlehub.RTEditor;
using LitJson;
using UnityEngine;

public class RiggingLiftPlanManager : MonoBehaviour
{
    /// <summary>
    /// True once a create or open reply has produced a non-empty ID. It turns false again only if a
    /// later open reply carries no ID.
    /// </summary>
    public bool liftPlanCurrentlyLoaded
    {
        get => !string.IsNullOrEmpty(currentLiftPlanID);
    }

    public List<LiftPlansDTOModel> PlansOnServer { get; set; } = new List<LiftPlansDTOModel>();
    /// <summary>
    /// Raw reply text from the last LoadPlanData call whose body was not empty.
    /// </summary>
    public string currentServerFile = "";
    public static string currentLiftPlanName;

    private string currentLiftPlanID = "";
    /// <summary>
    /// When set, the open coroutine still waits for the jobsite to clear but sends no open request.
    /// </summary>
    public bool dontLoadLP;

    public bool SkipCloseLiftPlan { get; set; }

    private void OnDestroy()
    {
        // Set SkipCloseLiftPlan before destruction to leave the server-side plan open.
        if (!SkipCloseLiftPlan)
        {
            CloseCurrentLiftPlanOnServer();
        }
    }

    #region Load
    public void LoadAllPlansList()
    {
        // The list is emptied before the request is sent, so it stays empty if the reply turns out
        // to be empty.
        if (PlansOnServer != null)
        {
            PlansOnServer.Clear();
        }

        IXTELIXSingleton<CommLineOut>.Instance.LoadDataFromServerSecure(URILibrary.GetAllPlansListURI(), OnPlanListLoaded);
    }

    public void LoadRecentPlansList()
    {
        if (PlansOnServer != null)
        {
            PlansOnServer.Clear();
        }

        IXTELIXSingleton<CommLineOut>.Instance.LoadDataFromServerSecure(URILibrary.GetRecentPlansListURI(),
            OnPlanListLoaded, "RecentLiftPlans", "True");
    }

    public void OnPlanListLoaded(string aParams)
    {
        // An empty reply returns early and leaves the list as it is. Otherwise the list is
        // replaced by the parsed JSON array.
        if (string.IsNullOrEmpty(aParams)) return;
        PlansOnServer = new List<LiftPlansDTOModel>();
        PlansOnServer = JsonMapper.ToObject<LiftPlansDTOModel[]>(aParams).ToList();
    }

    public void LoadPlanData(string myPlanName)
    {
        string sendString = URILibrary.GetPlanURI(myPlanName);
        IXTELIXSingleton<CommLineOut>.Instance.LoadDataFromServerSecure(sendString, OnPlanLoaded);
    }

    public void OnPlanLoaded(string aParams)
    {
        if (string.IsNullOrEmpty(aParams))
        {
            Debug.Log("*** loaded file appears to be empty");
            return;
        }
        // Any non-empty reply overwrites the previous file text; an empty one keeps it.
        currentServerFile = aParams;
    }
    #endregion

    #region Save
    /// <summary>
    /// Modifies plan that is already on server
    /// </summary>
    /// <param name="planData"></param>
    public void SendPlanData(string myPlan, string planData)
    {
        // Besides the plan name, the save URI carries the account note and the corporate username
        // from DoNotDestroyData.
        string sendString = URILibrary.GetPlanURI(myPlan, IXTELIXSingleton<DoNotDestroyData>.Instance.Account.note,
            IXTELIXSingleton<DoNotDestroyData>.Instance.Account.corporateUsername);
        IXTELIXSingleton<CommLineOut>.Instance.SendFileData(sendString, planData);
    }

    public void SendPlanPrintData(string myplan, string planData)
    {
        string sendString = URILibrary.UploadLiftPlanForPrintOut(myplan);
        string printPath =
            URILibrary.OpenLiftPlanPrintPage(IXTELIXSingleton<DoNotDestroyData>.Instance.username, myplan);

        // The print page opens only after the upload completes, so the page can read the uploaded
        // data. The loading panel is closed in the same callback.
        IXTELIXSingleton<CommLineOut>.Instance.SendFileData(sendString, planData, () => { PrintUploadComplete(printPath); });
    }

    void PrintUploadComplete(string printPath)
    {
        Application.OpenURL(printPath);
        FindObjectOfType<Battlehub.RTEditor.PrintManager>().loadingPanel.CloseLoadingPlanel();
    }
    #endregion

    #region Delete
    /// <summary>
    /// Delete the plan on the server
    /// </summary>
    /// <param name="myplan"></param>
    public void DeletePlan(string myplan)
    {
        string sendString = URILibrary.GetPlanURI(myplan);
        IXTELIXSingleton<CommLineOut>.Instance.DeleteFileData(sendString);
    }

    #endregion

    #region Open/Close
    /// <summary>
    /// Called by Create Lift Plan button in create LP panel
    /// </summary>
    /// <param name="liftPlanName"></param>
    /// <param name="description"></param>
    /// <param name="customer"></param>
    public void CreateNewLiftPlan(string liftPlanName, string description, string customer)
    {
        Debug.Log("Creating new lift plan " + liftPlanName + ", " + description + ", " + customer);
        string sendString = URILibrary.CreateLiftPlan(liftPlanName, description, customer);
        IXTELIXSingleton<CommLineOut>.Instance.LoadDataFromServerSecure(sendString, OnNewLiftPlanCreated);
    }

    void OnNewLiftPlanCreated(string liftPlanID)
    {
        // The reply is JSON. A missing or empty liftPlanID token is treated as a name clash, and
        // nothing else changes.
        string parsedID = JsonUtil.GetTokenValue("liftPlanID", liftPlanID);

        if (string.IsNullOrEmpty(parsedID))
        {
            Debug.LogError("Empty Lift Plan ID - Likely duplicate filename. We should tell the user.");
            FindObjectOfType<CreateLiftPlanManager>().DisplayDuplicateNameWarning();
            return;
        }

        // The ID is stored both here and in URILibrary, so later URIs refer to the new plan.
        currentLiftPlanID = parsedID;
        URILibrary.CurrentLiftPlanID = currentLiftPlanID;

        // The whole reply, not just the ID, is passed to the command executor.
        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.ExecuteCommands(liftPlanID);

    }

    public void OpenLiftPlanOnServer(string liftPlanName)
    {
        LiftPlanManager.CurrentLiftPlanName = liftPlanName;

        // The old plan is closed before waiting, because the coroutine sends the open request only
        // once the jobsite has no children.
        CloseCurrentLiftPlanOnServer();
        StartCoroutine(WaitForJobsiteToClear(liftPlanName));
    }

    IEnumerator WaitForJobsiteToClear(string liftPlanName)
    {
        //If called from scratch We need to load the main menu
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp != SubApps._RiggingDesigner)
        {
            GlobalSettings.MenuData.StartPage.LoadMenu();
        }

        // A fixed delay and one more frame pass before polling starts. The loop then yields each
        // frame until every Jobsite child is gone; if children remain, no open request is ever
        // sent.
        yield return new WaitForSeconds(0.2f);

        yield return null;

        while(Jobsite.Instance.transform.childCount > 0)
        {
            yield return null;
        }
        if (!dontLoadLP)
        {
            string sendString = URILibrary.OpenLiftPlan(liftPlanName);
            IXTELIXSingleton<CommLineOut>.Instance.LoadDataFromServerSecure(sendString, OnServePlanOpened);
            // The session's plan name is set right after the request is sent, before its reply
            // arrives.
            IXTELIXSingleton<IXTELIXSessionManager>.Instance.CurrentLiftPlan.Name = liftPlanName;
        }
    }

    void OnServePlanOpened(string liftPlanID)
    {
        // This check must run before the ID is overwritten, because CloseCurrentLiftPlanOnServer
        // reads currentLiftPlanID. A reply for the plan that is already stored skips the close.
        if (!string.IsNullOrEmpty(currentLiftPlanID)
            && currentLiftPlanID != JsonUtil.GetTokenValue("liftPlanID", liftPlanID))
        {
            CloseCurrentLiftPlanOnServer();
        }

        // If the reply has no liftPlanID, the stored ID becomes empty and liftPlanCurrentlyLoaded
        // turns false.
        currentLiftPlanID = JsonUtil.GetTokenValue("liftPlanID", liftPlanID);
        URILibrary.CurrentLiftPlanID = currentLiftPlanID;

        if (!string.IsNullOrEmpty(liftPlanID))
        {
            print("Server file loaded: " + liftPlanID);
        }

        // As on create, the full reply goes to the command executor, and then the loading panel is
        // told to close.
        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.ExecuteCommands(liftPlanID);
        FindObjectOfType<LoadingPanel>().CloseWhenDoneLoadingAssets(false);
    }
    #endregion

    #region Close
    public void CloseCurrentLiftPlanOnServer()
    {
        // With no stored ID nothing is sent. After a close is sent, the stored ID is left
        // unchanged.
        if (!string.IsNullOrEmpty(currentLiftPlanID))
        {
            CloseLiftPlanOnServer(currentLiftPlanID);
        }
    }

    public void CloseLiftPlanOnServer(string liftPlanID)
    {
        string sendString = URILibrary.CloseLiftPlan(liftPlanID);
        IXTELIXSingleton<CommLineOut>.Instance.LoadDataFromServerSecure(sendString, OnServerPlanClosed);
    }

    /// <summary>
    /// Close replies are not inspected, and no state changes here.
    /// </summary>
    void OnServerPlanClosed(string content)
    {
    }
    #endregion

    /// <summary>
    /// Sketchpad
    /// </summary>
    /// <param name="myImageName"></param>
    /// <param name="planData"></param>
    public void SendImageData(string myImageName, string planData)
    {        
        // The URL is built by hand from the remote host, un set to the username, and fn set to the
        // image name plus .png. For example, the name site1 gives fn=site1.png.
        string sendString = URILibrary.GetRemoteHost()
            + "/SketchpadImagePost?"
            + "un=" + IXTELIXSingleton<DoNotDestroyData>.Instance.username + "&";
        sendString += "fn=" + myImageName + ".png";
        print(sendString);
        IXTELIXSingleton<CommLineOut>.Instance.SendFileData(sendString, planData);
    }


    public string GetCurrentLiftPlanID()
    {
        return currentLiftPlanID;
    } 
}
