/*
 * Manages lift plans kept on a server. It fetches plan lists, loads, opens, creates, closes and
 * deletes plans, and uploads plan, print and image data, with two file-picker dialogs that drive
 * these calls. Each request goes through CommLineOut with a callback: list replies fill
 * PlansOnServer, and open and create replies store the returned liftPlanID in the static
 * currentLiftPlanID and copy it into URILibrary.CurrentLiftPlanID. That ID works as the "plan
 * open" flag, so opening and creating first ask for a close, and their coroutines poll until
 * OnServerPlanClosed clears the ID before sending their own request. After a plan's commands run,
 * WaitUntilLiftPlanLoaded waits for the scene objects to finish loading and then raises
 * LiftPlanLoaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Battlehub.UIControls.Dialogs;
using Nova;
using UnityEngine;
using System.Linq;
using Nova.UIControls;
using UnityEngine.Events;
using Sketchpad;
using TMPro;
using Battlehub.RTEditor;
using LitJson;
using NovaEditors;

public class LiftPlanManager : MonoBehaviour
{

    public static string GalraTixPlanName { get; set; }
    public static string RiggingDesignerPlanName { get; set; }

    public GameObject fileButtonPrefab;
    /// <summary>
    /// Set to null just before each list request and replaced by the list callbacks, so null means
    /// no parsed reply has arrived yet. An empty reply also leaves it null, because the callbacks
    /// return early on one.
    /// </summary>
    public List<LiftPlansDTOModel> PlansOnServer { get; set; } = new List<LiftPlansDTOModel>();
    /// <summary>
    /// Button objects built in the dialog's content container; CreateFileList destroys and rebuilds
    /// them on every refresh.
    /// </summary>
    private List<GameObject> listedFiles = new List<GameObject>();
    private List<DialogSaveOpen.files> filesData = new List<DialogSaveOpen.files>();
    public DialogSaveOpen.FileSort fileSort = DialogSaveOpen.FileSort.ALL_FILES;

    /// <summary>
    /// Pairs a file name with a date-time value.
    /// </summary>
    public class files
    {
        public string fileName;
        public DateTime dateTime;

        public files(string fileName, DateTime dateTime)
        {
            this.fileName = fileName;
            this.dateTime = dateTime;
        }
    }


    /// <summary>
    /// Takes the PlansOnServer reference in CreateFileList and ServerListLoaded. Button i in the
    /// dialog was built from entry i of this list.
    /// </summary>
    private List<LiftPlansDTOModel> serverFileList = new List<LiftPlansDTOModel>();
    /// <summary>
    /// Raw plan text stored by OnPlanLoaded; an empty download leaves the previous value in place.
    /// </summary>
    public string currentServerFile = "";

  
    /// <summary>
    /// Static, so it is shared by every instance. It is non-empty from an open or create reply
    /// until one of the close callbacks resets it to "".
    /// </summary>
    private static string currentLiftPlanID = "";

    /// <summary>
    /// Raised by WaitUntilLiftPlanLoaded with the active sub-app once all scene objects report
    /// loaded.
    /// </summary>
    public static event Action<SubApps> LiftPlanLoaded;

    private Dialog activeDialog;
    /// <summary>
    /// Together with bDoubleClickPhase, this makes a second click on the same name within 0.3 s
    /// count as a double-click.
    /// </summary>
    private Coroutine doubleClickCo;
    private bool bDoubleClickPhase = false;

    public static string currentLiftPlanName = null;
    [SerializeField] private GameObject noPlanLoadedWelcomeScreen;
    [SerializeField] private TextBlock noPlanLoadedWelcomeScreenTextBlock;
    public GameObject NoPlanLoadedWelcomeScreen => noPlanLoadedWelcomeScreen;
    /// <summary>
    /// When true, WaitForJobsiteToClear still waits for the previous plan to close but sends no
    /// open request, so no plan ends up open.
    /// </summary>
    public bool dontLoadLP = false;

    /// <summary>
    /// Open and create set this to the new plan name before the server replies; both close
    /// callbacks set it to null.
    /// </summary>
    public static string CurrentLiftPlanName
    {
        get { return currentLiftPlanName; }
        set
        {
            currentLiftPlanName = value;
            FindObjectOfType<NovaEditors.TopAndBottomBar>();
        }
    }
    
    /// <summary>
    /// Spinner created by LoadServerFileList(FileSort) and closed only in ReceivedPlanList, which
    /// returns early on an empty reply and leaves the spinner open.
    /// </summary>
    private ProgressDialog progressDialog;

    /// <summary>
    /// Get a value if a lift plan is currently loaded on the server.
    /// </summary>
    /// <returns>True/false if a plan is loaded</returns>
    public static bool LiftPlanCurrentlyLoaded => !string.IsNullOrEmpty(currentLiftPlanID);

    /// <summary>
    /// GalraTix is skipped so the open plan stays open on the server while that sub-app is
    /// active.
    /// </summary>
    private void OnDestroy()
    {
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp != SubApps._GalraTix)
            CloseLiftPlanOnServerOnAppQuit();
    }

    /// <summary>
    /// Outside GalraTix, shows the welcome screen and sets its greeting for the active sub-app;
    /// RiggingDesigner keeps whatever text the block already has.
    /// </summary>
    void Awake()
    {
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp != SubApps._GalraTix)
        {

            noPlanLoadedWelcomeScreen.SetActive(true);
            switch (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp)
            {
                case SubApps.None:
                    noPlanLoadedWelcomeScreenTextBlock.Text = " Welcome to 3D Lift Plan";
                    break;
                case SubApps.JobsiteDesigner:
                    noPlanLoadedWelcomeScreenTextBlock.Text = " Welcome to Jobsite Designer";
                    break;
                case SubApps.Sketchpad:
                    noPlanLoadedWelcomeScreenTextBlock.Text = " Welcome to Sketchpad";
                    break;
                case SubApps._RiggingDesigner:
                    break;
                case SubApps._GalraTix:
                    break;
            }

        }
    }

#region  Load From Server Dialog


    /// <summary>
    /// Opens the load dialog set to recent files, wires its load, cancel and delete buttons, and
    /// blocks scene input until one of those handlers runs.
    /// </summary>
    public void CreateLoadFromServerDialog()
    {
        fileSort = DialogSaveOpen.FileSort.RECENT_FILES;
        string dialogName = "Dialog Load From Server...";
        IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = true;
        GlobalDialogs.SaveLoadDialog(() =>
        {
            LoadFromServer();
        },
            () =>
            {
                Cancel();
            },
            () =>
            {
                DeleteServerFile();
            },
            "Load From Server...", "Load");
        // The dialog is found by GameObject name, so dialogName must match the name the spawned
        // dialog carries.
        activeDialog = GameObject.Find(dialogName).GetComponent<Dialog>();
        // The enum's integer value is used as the dropdown index, so the FileSort order must match
        // the dropdown's option order.
        activeDialog.transform.GetComponentInChildren<TMP_Dropdown>().value = (int) fileSort;
        UnityEngine.UI.Toggle toggle = activeDialog.GetComponentInChildren<UnityEngine.UI.Toggle>();
        if (toggle != null)
            toggle.transform.parent.parent.gameObject.SetActive(false);
        activeDialog.fileNameIF.text = "";
        LoadServerFilesToDialog();
    }

    /// <summary>
    /// Runs two separate requests for the entered name: LoadServerFile downloads the plan text, and
    /// OpenLiftPlanOnServer closes the current plan and then opens this one.
    /// </summary>
    private void LoadFromServer()
    {
        if (!string.IsNullOrEmpty(activeDialog.fileNameIF.text))
        {
            LoadServerFile(activeDialog.fileNameIF.text);
            OpenLiftPlanOnServer(activeDialog.fileNameIF.text);
            LoadingPanel.OpenActiveLoadingPanel("Loading Lift Plan");
        }

        
    }

    /// <summary>
    /// The name is printed only when non-empty, but the download request goes out either way; scene
    /// input is unblocked once the request is made.
    /// </summary>
    void LoadServerFile(string liftPlanName)
    {
        if (!string.IsNullOrEmpty(liftPlanName))
            print("Plan Selected: " + liftPlanName);
        LoadPlanData(liftPlanName);
        IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = false;
    }

    /// <summary>
    /// The list refresh is requested right after the delete request, with no callback linking the
    /// two replies.
    /// </summary>
    private void DeleteServerFile()
    {
        if (!string.IsNullOrEmpty(activeDialog.fileNameIF.text))
        {
            DeletePlan(activeDialog.fileNameIF.text);
            print("server file deleted: " + activeDialog.fileNameIF.text);
            LoadServerFilesToDialog();
        }
        IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = false;
    }

    /// <summary>
    /// While the welcome screen is up, no plan is loaded, so cancelling offers a popup with Load
    /// Plan and New Plan. Scene input is unblocked in both cases.
    /// </summary>
    void Cancel()
    {
        if(noPlanLoadedWelcomeScreen.activeSelf)
            DialogPopUp.CreateNew("", "Getting Started")
                .AddButton(() => { FindObjectOfType<LiftPlanManager>().OpenLoadLiftPlanDialog(); }, "Load Plan")
                .AddButton(() => { FindObjectOfType<CreateLiftPlanManager>().OpenCreateNewLiftPlanDialog(); }, "New Plan")
                .SetWidth(250).SetHeight(100).CenterButtons().HideDoNotShow().HideCloseButton();
        
        IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = false;
    }

    /// <summary>
    /// Nulls PlansOnServer, requests the list for the current sort, and passes CreateFileList to
    /// FunctionDelayer with the predicate PlansOnServer == null. RECOVERY_FILES sends the same
    /// all-plans request as ALL_FILES.
    /// </summary>
    void LoadServerFilesToDialog()
    {
        PlansOnServer = null;
        switch (fileSort)
        {
            case DialogSaveOpen.FileSort.RECENT_FILES:
                LoadRecentPlansList();

                IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntil(CreateFileList, () => PlansOnServer == null);
                break;
            case DialogSaveOpen.FileSort.ALL_FILES:
                LoadAllPlansList();
                IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntil(CreateFileList, () => PlansOnServer == null);
                break;
            case DialogSaveOpen.FileSort.RECOVERY_FILES:
                LoadAllPlansList();
                IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntil(CreateFileList, () => PlansOnServer == null);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Destroys the old buttons and creates one prefab button per plan, passing the plan's display
    /// name and its index i.
    /// </summary>
    public void CreateFileList()
    {
        serverFileList = PlansOnServer;
        listedFiles.DestroyObjectsInList();
        for (int i = 0; i < serverFileList.Count; ++i)
        {
            GameObject fileObj = Instantiate(fileButtonPrefab, activeDialog.ContentContainer);
            FilenameButtonData fileData = fileObj.GetComponent<FilenameButtonData>();
            // Plans without a liftPlanName get their name copied into that field; this changes the
            // shared list entry itself.
            if (serverFileList[i].liftPlanName == null)
                serverFileList[i].liftPlanName = serverFileList[i].name;
            fileData.UpdateData(serverFileList[i].liftPlanName, i);

            listedFiles.Add(fileObj);
        }
        Utilities.ApplyColors();


    }

    /// <summary>
    /// Same request and delay pattern as the ALL_FILES case, but only stores the result in
    /// serverFileList and builds no buttons.
    /// </summary>
    void LoadServerFileList()
    {
        PlansOnServer = null;
        LoadAllPlansList();
        IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntil(ServerListLoaded, () => PlansOnServer == null);
    }

    public void ServerListLoaded()
    {
        serverFileList = PlansOnServer;
    }

    /// <summary>
    /// In RiggingDesigner, switches the rigging dialog to its details menu and reloads it.
    /// </summary>
    void OpenDefaultMenu()
    {
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            var rdDialog = FindObjectOfType<RiggingMenuDialog>();
            rdDialog.RiggingMenu = RiggingMenuDialog.RiggingMenus.RIGGING_DETAILS;
            rdDialog.ReloadActiveMenu();
        }
    }

    /// <summary>
    /// A click on a different name restarts the 0.3 s window; a click on the same name while the
    /// window is open loads the plan and closes the dialog. The name is written after the
    /// comparison, so the first click records it. Example: "A" at 0 s opens the window, "A" at 0.2
    /// s loads, and "A" at 0.5 s only rewrites the text.
    /// </summary>
    void OnFileSelect(string _fileName)
    {
        if (activeDialog.fileNameIF.text != _fileName)
        {
            if (doubleClickCo != null)
            {
                StopCoroutine(doubleClickCo);
                doubleClickCo = null;
            }
            doubleClickCo = StartCoroutine(DoubleClickFileName());
        }
        else if (bDoubleClickPhase)
        {
            LoadFromServer();
            activeDialog.Close();
        }
        activeDialog.fileNameIF.text = _fileName;
    }

    /// <summary>
    /// Keeps bDoubleClickPhase true for 0.3 s, then resets it and clears the handle, so
    /// OnFileSelect never stops a coroutine that has already finished.
    /// </summary>
    IEnumerator DoubleClickFileName()
    {
        bDoubleClickPhase = true;
        yield return new WaitForSeconds(0.3f);
        bDoubleClickPhase = false;
        doubleClickCo = null;
    }

    #endregion

    /// <summary>
    /// Empties any existing list, then requests every plan; OnPlanListLoaded receives the reply.
    /// </summary>
    public void LoadAllPlansList()
    {
        if (PlansOnServer != null) PlansOnServer.Clear();
        IXTELIXSingleton<CommLineOut>.Instance.LoadDataFromServerSecure(URILibrary.GetAllPlansListURI(), OnPlanListLoaded);
    }

    /// <summary>
    /// Same as LoadAllPlansList but uses the recent-plans URI and also passes the extra pair
    /// "RecentLiftPlans" = "True".
    /// </summary>
    public void LoadRecentPlansList()
    {
        if (PlansOnServer != null) PlansOnServer.Clear();
        IXTELIXSingleton<CommLineOut>.Instance.LoadDataFromServerSecure(URILibrary.GetRecentPlansListURI(), OnPlanListLoaded,
            "RecentLiftPlans", "True");
    }

    /// <summary>
    /// Parses the reply as a JSON array of LiftPlansDTOModel into a list; an empty reply leaves
    /// PlansOnServer unchanged.
    /// </summary>
    public void OnPlanListLoaded(string aParams)
    {
        if (string.IsNullOrEmpty(aParams))
            return;
        PlansOnServer = new List<LiftPlansDTOModel>();
        PlansOnServer = JsonMapper.ToObject<LiftPlansDTOModel[]>(aParams).ToList();
    }

    /// <summary>
    /// The download URI is built only from the plan name; the reply goes to OnPlanLoaded.
    /// </summary>
    public void LoadPlanData(string myPlanName)
    {
        string downloadpath = URILibrary.GetPlanURI(myPlanName);
        IXTELIXSingleton<CommLineOut>.Instance.LoadDataFromServerSecure(downloadpath, OnPlanLoaded);
    }

    public void OnPlanLoaded(string aParams)
    {
        if (string.IsNullOrEmpty(aParams))
        {
            Debug.Log("*** loaded file appears to be empty");
            return;
        }
        currentServerFile = aParams;
    }

    #region Sending data
    /// <summary>
    /// The upload URI combines the plan name with the account's note and username_LiftPlans. No
    /// completion callback is passed.
    /// </summary>
    public void SendPlanData(string myPlan, string planData)
    {
        string myuri;

        myuri = URILibrary.GetPlanURI(myPlan, IXTELIXSingleton<DoNotDestroyData>.Instance.Account.note, IXTELIXSingleton<DoNotDestroyData>.Instance.Account.username_LiftPlans);
        IXTELIXSingleton<CommLineOut>.Instance.SendFileData(myuri, planData);
    }

    /// <summary>
    /// Both URIs are built before the upload, so the completion lambda captures the print page
    /// address. When the upload finishes, PrintUploadComplete opens that page and closes the print
    /// loading panel.
    /// </summary>
    public void SendPlanPrintData(string myplan, string planData)
    {
        string uploadpath = URILibrary.UploadLiftPlanForPrintOut(myplan);
        var printPath = URILibrary.OpenLiftPlanPrintPage(IXTELIXSingleton<DoNotDestroyData>.Instance.username, myplan);
        IXTELIXSingleton<CommLineOut>.Instance.SendFileData(uploadpath, planData, ()=>{PrintUploadComplete(printPath);});
    }

    private void PrintUploadComplete(string printPath)
    {
        Application.OpenURL(printPath);
        FindObjectOfType<Battlehub.RTEditor.PrintManager>().loadingPanel.CloseLoadingPlanel();
    }

    /// <summary>
    /// Uses the same GetPlanURI(name) address as the download, sent as a delete.
    /// </summary>
    public void DeletePlan(string myplan)
    {
        string myuri = URILibrary.GetPlanURI(myplan);
        IXTELIXSingleton<CommLineOut>.Instance.DeleteFileData(myuri);
    }

    #endregion


    #region Lift Plan commands
    /// <summary>
    /// If no plan is open, no close is sent and the coroutine passes its loop at once. A coroutine
    /// runs up to its first yield inside StartCoroutine, so in that case the create request goes
    /// out during this call.
    /// </summary>
    public void CreateNewLiftPlan(string liftPlanName, string description, string customer)
    {
        Debug.Log($"Creating new lift plan {liftPlanName}, {description}, {customer}");
        CloseCurrentLiftPlanOnServer();
        StartCoroutine(WaitForPlanClosedAndCreateNewLiftPlan(liftPlanName, description, customer));
    }

    IEnumerator WaitForPlanClosedAndCreateNewLiftPlan(string liftPlanName, string description, string customer)
    {
        // This loop ends once the plan ID has been cleared; OnServerPlanClosed does that, so the
        // create request goes out only after the close reply or when nothing was loaded.
        while (!string.IsNullOrEmpty(currentLiftPlanID))
            yield return null;
        string createURI = URILibrary.CreateLiftPlan(liftPlanName, description, customer);
        // The name is set before the server confirms, so it is already set even when the create
        // fails as a duplicate.
        CurrentLiftPlanName = liftPlanName;
        IXTELIXSingleton<CommLineOut>.Instance.LoadDataFromServerSecure(createURI, OnNewLiftPlanCreated);
    }

  

    /// <summary>
    /// The reply is JSON carrying a liftPlanID token. An empty ID shows the duplicate-name warning
    /// and leaves no plan open. Otherwise the ID is stored and the whole reply is run as scene
    /// commands.
    /// </summary>
    private void OnNewLiftPlanCreated(string liftPlanID)
    {
        var id = JsonUtil.GetTokenValue("liftPlanID", liftPlanID);

        if (string.IsNullOrEmpty(id))
        {
            Debug.LogError("Empty Lift Plan ID - Likely duplicate filename. We should tell the user.");
            FindObjectOfType<CreateLiftPlanManager>().DisplayDuplicateNameWarning();
        }
        else
        {
            currentLiftPlanID = id;
            URILibrary.CurrentLiftPlanID = currentLiftPlanID;
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.ExecuteCommands(liftPlanID);
        }

        // Runs in both branches, so the welcome screen is hidden and the load wait starts even
        // after a failed create.
        noPlanLoadedWelcomeScreen.SetActive(false);
        StartCoroutine(WaitUntilLiftPlanLoaded());

    }

    /// <summary>
    /// Same close-then-wait sequence as CreateNewLiftPlan; the open request is sent only after the
    /// ID is cleared.
    /// </summary>
    public void OpenLiftPlanOnServer(string liftPlanName)
    {
        CloseCurrentLiftPlanOnServer();
        StartCoroutine(WaitForJobsiteToClear(liftPlanName));
    }

    /// <summary>
    /// Polls once per frame until the close reply clears the ID. The session's plan name and
    /// CurrentLiftPlanName are set before the open reply arrives.
    /// </summary>
    private IEnumerator WaitForJobsiteToClear(string liftPlanName)
    {
        while (!string.IsNullOrEmpty(currentLiftPlanID))
            yield return null;
        if (!dontLoadLP)
        {
            string openURI = URILibrary.OpenLiftPlan(liftPlanName);
            IXTELIXSingleton<CommLineOut>.Instance.LoadDataFromServerSecure(openURI, OnServePlanOpened);
            IXTELIXSingleton<IXTELIXSessionManager>.Instance.CurrentLiftPlan.Name = liftPlanName;
            CurrentLiftPlanName = liftPlanName;
        }
    }

    /// <summary>
    /// The parsed ID is stored even when empty, and the full reply is then run as scene commands.
    /// If a SketchpadSceneManager exists, its sketchpad view is turned off.
    /// </summary>
    void OnServePlanOpened(string liftPlanID)
    {
        currentLiftPlanID = JsonUtil.GetTokenValue("liftPlanID", liftPlanID);
        
        URILibrary.CurrentLiftPlanID = currentLiftPlanID;

        if (!string.IsNullOrEmpty(liftPlanID))
            print("Server file loaded: " + liftPlanID);
        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.ExecuteCommands(liftPlanID);
        if(FindAnyObjectByType<SketchpadSceneManager>() != null)
            FindObjectOfType<SketchpadSceneManager>().EnableSketchpadView(false);
        noPlanLoadedWelcomeScreen.SetActive(false);

        StartCoroutine(WaitUntilLiftPlanLoaded());
    }

    /// <summary>
    /// First waits until at least one BasicObjectLogic exists, then takes a snapshot of them and
    /// counts those not yet IsLoaded each frame. Example: 5 objects with 2 unloaded gives loaded =
    /// 3, so it keeps polling; with 0 unloaded, 5 == 5 and the event fires. Objects created after
    /// the snapshot are not counted.
    /// </summary>
    IEnumerator WaitUntilLiftPlanLoaded()
    {
        yield return new WaitUntil(() => FindObjectsOfType<BasicObjectLogic>().Length > 0);
        var logics = FindObjectsOfType<BasicObjectLogic>().ToList();
        var totalLogics = logics.Count;
        var loadedLogics = 0;
        while (totalLogics != loadedLogics)
        {
            var unloadedLogics = logics.Where(x => !x.IsLoaded).ToList();
            loadedLogics = totalLogics - unloadedLogics.Count;
            yield return null;
        }
        LiftPlanLoaded?.Invoke(IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp);
    }


    /// <summary>
    /// Does nothing when no plan is open. Otherwise the ID is cleared only in OnServerPlanClosed,
    /// so waiting coroutines keep polling until the reply arrives.
    /// </summary>
    public void CloseCurrentLiftPlanOnServer()
    {
        if (!string.IsNullOrEmpty(currentLiftPlanID))
        {
            var closeURI = URILibrary.CloseLiftPlan(currentLiftPlanID);
            IXTELIXSingleton<CommLineOut>.Instance.LoadDataFromServerSecure(closeURI, OnServerPlanClosed);
        }
    }

    /// <summary>
    /// The reply runs as commands only if the _3DLiftPlanNova scene is loaded and the reply is
    /// neither empty nor a bare CRLF. Then every Jobsite child is destroyed and the ID and name are
    /// cleared, which releases the waiting coroutines.
    /// </summary>
    private void OnServerPlanClosed(string content)
    {
        if (SceneManager.GetSceneByName(Scenes._3DLiftPlanNova.ToString()).isLoaded
            && !string.IsNullOrEmpty(content)
            && content != "\r\n")
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.ExecuteCommands(content);

        Jobsite.Instance.transform.DestroyChildren();
        currentLiftPlanID = "";
        URILibrary.CurrentLiftPlanID = currentLiftPlanID;
        CurrentLiftPlanName = null;
    }

    /// <summary>
    /// Sends the same close request as CloseCurrentLiftPlanOnServer, but its callback only clears
    /// the ID and name; it runs no commands and leaves Jobsite alone.
    /// </summary>
    public void CloseLiftPlanOnServerOnAppQuit()
    {
        if (!string.IsNullOrEmpty(currentLiftPlanID))
        {
            var closeURI = URILibrary.CloseLiftPlan(currentLiftPlanID);
            IXTELIXSingleton<CommLineOut>.Instance.LoadDataFromServerSecure(closeURI, OnServerPlanClosedAppQuit);
        }
    }
    private void OnServerPlanClosedAppQuit(string content)
    {
        currentLiftPlanID = "";
        URILibrary.CurrentLiftPlanID = currentLiftPlanID;
        CurrentLiftPlanName = null;
    }

    #endregion

    #region Sketchpad commands

    /// <summary>
    /// Builds the upload URL by plain string concatenation. Example: username "u1" and image "plan"
    /// give host + "/SketchpadImagePost?un=u1&amp;fn=plan.png".
    /// </summary>
    public void SendImageData(string myImageName, string planData)
    {
        string scriptFilename = URILibrary.GetRemoteHost() + "/SketchpadImagePost?";
        string userFilename = "un=" + IXTELIXSingleton<DoNotDestroyData>.Instance.username + "&";
        string planFilename = "fn=" + myImageName + ".png";
        string uploadpath = scriptFilename + userFilename + planFilename;
        print(uploadpath);
        IXTELIXSingleton<CommLineOut>.Instance.SendFileData(uploadpath, planData);
    }


    #endregion

    /// <summary>
    /// Returns "" when no plan is open on the server.
    /// </summary>
    public string GetCurrentLiftPlanID()
    {
        return currentLiftPlanID;
    }

    /// <summary>
    /// Both read the popup's current state, so they work only after OpenLoadLiftPlanDialog has
    /// created loadLiftPlanPopup.
    /// </summary>
    private string fileName => loadLiftPlanPopup.GetFileName();
    private DialogSaveOpen.FileSort _fileSort => loadLiftPlanPopup.GetFileSort();


    private LoadLiftPlanPopup loadLiftPlanPopup;

    /// <summary>
    /// Opens the newer popup, wiring load, cancel, delete and sort-change handlers. Scene input
    /// stays blocked until one of those handlers unblocks it. The recent-plans list is requested
    /// first.
    /// </summary>
    public void OpenLoadLiftPlanDialog()
    {
        IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = true;
        loadLiftPlanPopup = LoadLiftPlanPopup.Create();
        loadLiftPlanPopup.LoadAction(LoadLiftPlanFromServer)
            .CancelAction(Cancel)
            .DeleteAction(DeleteLiftPlanFromServer)
            .FileSortAction(LoadServerFileList);

        LoadServerFileList(DialogSaveOpen.FileSort.RECENT_FILES);
    }

    /// <summary>
    /// The sort control reports an (index, label) pair; only the index is used, cast to FileSort.
    /// </summary>
    void LoadServerFileList((int sortValue, string sortString) fileSort)
    {
        LoadServerFileList((DialogSaveOpen.FileSort)fileSort.sortValue);
    }

    /// <summary>
    /// Shows a spinner and nulls the list. RECENT_FILES adds the recent-plans pair to the request;
    /// every other sort, recovery included, requests all plans.
    /// </summary>
    void LoadServerFileList(DialogSaveOpen.FileSort value)
    {
        progressDialog = ProgressDialog.CreateNew("Updating file list from the server.", "Loading Files");
        progressDialog.HideStopButton(true).HidePercentText(true).StartSpin();
        PlansOnServer = null;
        switch (value)
        {
            case DialogSaveOpen.FileSort.RECENT_FILES:
                IXTELIXSingleton<CommLineOut>.Instance.LoadDataFromServerSecure(URILibrary.GetRecentPlansListURI(),
                    ReceivedPlanList, "RecentLiftPlans", "True");
                break;
            default:
                IXTELIXSingleton<CommLineOut>.Instance.LoadDataFromServerSecure(URILibrary.GetAllPlansListURI(),
                    ReceivedPlanList);
                break;
        }
    }

    /// <summary>
    /// Parses the reply like OnPlanListLoaded, then hands the list to the popup and closes the
    /// spinner. An empty reply does neither.
    /// </summary>
    public void ReceivedPlanList(string aParams)
    {
        if (string.IsNullOrEmpty(aParams))
            return;
        PlansOnServer = new List<LiftPlansDTOModel>();
        PlansOnServer = JsonMapper.ToObject<LiftPlansDTOModel[]>(aParams).ToList();
        loadLiftPlanPopup.SetLiftPlanData(PlansOnServer);
        progressDialog.Close();
    }

    void LoadLiftPlanFromServer()
    {
        LoadLiftPlanFromServer(fileName);
    }

    /// <summary>
    /// The progress dialog is set to close itself once assets finish loading. The same
    /// download-plus-open pair as the legacy dialog then runs.
    /// </summary>
    void LoadLiftPlanFromServer(string fileName)
    {
        if (!string.IsNullOrEmpty(fileName))
        {
            ProgressDialog.CreateNew("Loading Lift Plan", "Loading lift plan from the server.").HideStopButton(true)
                .StartSpin().HidePercentText(true).CloseWhenDoneLoadingAssets();
            LoadServerFile(fileName);
            OpenLiftPlanOnServer(fileName);
        }
    }

    /// <summary>
    /// After deleting, the list is reloaded with the popup's current sort, so the view keeps its
    /// filter.
    /// </summary>
    void DeleteLiftPlanFromServer()
    {
        if (!string.IsNullOrEmpty(fileName))
        {
            DeletePlan(fileName);
            print("server file deleted: " + fileName);
            LoadServerFileList(_fileSort);
        }
        IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = false;
    }

}
