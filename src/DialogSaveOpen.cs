/*
 * Drives one shared save/open dialog in four modes: local save, local open, server save and server
 * load. Each Create…Dialog method blocks scene input, opens the dialog with confirm, cancel and
 * delete callbacks for its mode, finds the dialog by name into activeDialog, and fills its list.
 * Every later step reads the file name from activeDialog.fileNameIF, so a Create method has to run
 * first. Local lists come from the file IO component and are filtered and sorted into filesData;
 * server lists arrive later through liftPlanManager.PlansOnServer and are picked up by
 * FunctionDelayer callbacks. Cancel, open, delete and completed saves set BlockRuntimeSceneInput
 * back to false.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using Battlehub.UIControls.Dialogs;
using Battlehub.RTEditor;
using System.Collections;
using TMPro;

public class DialogSaveOpen : MonoBehaviour
{
    /// <summary>
    /// Instantiated once per listed file under the dialog's content container, and each instance is
    /// read for its FilenameButtonData component.
    /// </summary>
    public GameObject fileButtonPrefab;
    /// <summary>
    /// Snapshot of the local file list, refreshed by UpdateFilenameAndPath. FileList and
    /// FilePathList are read at the same index, and Save checks FileList to decide whether to warn
    /// about an overwrite.
    /// </summary>
    private IXTELIXFileIO.FileNameAndPath fileNameAndPath;
    /// <summary>
    /// Buttons currently shown in the dialog. Every rebuild destroys these before adding new ones,
    /// so rows from the previous listing don't remain.
    /// </summary>
    private List<GameObject> listedFiles = new List<GameObject>();
    /// <summary>
    /// Local files after filtering and sorting for the current FileSort; the name and date sorts
    /// reorder this list in place.
    /// </summary>
    private List<files> filesData = new List<files>();
    private Dialog activeDialog;

    /// <summary>
    /// Values are converted to and from the dropdown's integer value, so the enum order matches the
    /// option order.
    /// </summary>
    public enum FileSort
    {
        RECENT_FILES,
        ALL_FILES,
        RECOVERY_FILES
    }
    public enum DialogType
    {
        LOCAL_SAVE,
        LOCAL_OPEN,
        SERVER_SAVE,
        SERVER_OPEN
    }

    public FileSort fileSort = FileSort.ALL_FILES;

    /// <summary>
    /// Direction flags for the name and date sorts. Each sort flips its flag, so repeated calls
    /// alternate the order, and the flags are not reset when a dialog opens.
    /// </summary>
    private bool sortNamesUp = false;
    private bool sortDatesUp = false;

    /// <summary>
    /// Holds bDoubleClickPhase true for 0.3 seconds after a new file is selected; selecting the
    /// same file again within that window confirms the dialog.
    /// </summary>
    private Coroutine doubleClickCo;
    private bool bDoubleClickPhase;

    /// <summary>
    /// Server plans as last fetched. Once a load callback assigns it, this is the same list object
    /// as liftPlanManager.PlansOnServer.
    /// </summary>
    private List<LiftPlansDTOModel> serverFileList = new List<LiftPlansDTOModel>();
    private String currentServerFile = "";
    private String selectedFileName = "";

    /// <summary>
    /// Save copies the dialog toggle into this, and ConfirmOverwrite reads it afterwards.
    /// </summary>
    private bool bAutoSaveToServer = true;

    private DialogType dialogType;

    /// <summary>
    /// One local list row: the display name and the file's last write time, which the date sorts
    /// use.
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

    public IXTELIXFileIO ixteLixFileIO;
    public LiftPlanReader liftPlanReader;
    public LiftPlanWriter liftPlanWriter;
    public RiggingLiftPlanManager liftPlanManager;

    /// <summary>
    /// Paired with OnDisable so the static event holds this handler only while the component is
    /// enabled.
    /// </summary>
    private void OnEnable()
    {
        LiftPlanReader.RiggingPlanDataLoaded += OpenDefaultMenu;
    }

    private void OnDisable()
    {
        LiftPlanReader.RiggingPlanDataLoaded -= OpenDefaultMenu;
    }

    //----------
    //----------   Local File Lists
    //----------
    public void CreateSaveFileDialog()
    {
        // Save dialogs list ALL_FILES, which excludes AutoSave entries; the dropdown is hidden
        // below, so this sort can't be changed here.
        fileSort = DialogSaveOpen.FileSort.ALL_FILES;

        string dialogName = "Dialog Save file...";
        dialogType = DialogType.LOCAL_SAVE;

        IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = true;
        GlobalDialogs.SaveLoadDialog(() => { Save(); },
                                     () => { Cancel(); },
                                     () => { Delete(); },
                                     "Save file...", "Save");

        // The lookup name is the title passed above prefixed with "Dialog ". All four dialogs
        // follow this pattern, so the two strings are kept in step.
        activeDialog = GameObject.Find(dialogName).GetComponent<Dialog>();

        // The dropdown option index equals the FileSort value; for example, ALL_FILES selects
        // option 1.
        activeDialog.transform.GetComponentInChildren<TMP_Dropdown>().value = (int) fileSort;
        activeDialog.transform.GetComponentInChildren<TMP_Dropdown>().gameObject.SetActive(false);

        activeDialog.fileNameIF.text = "";
        // The server auto-save toggle starts from the stored preference and defaults to on when
        // nothing has been stored yet.
        activeDialog.GetComponentInChildren<Toggle>().isOn = PlayerPrefsUtil.GetBool("AutomaticallySaveToServer", true);

        // Replaces the blank name set above with the current plan's name, so a second save
        // proposes the same file.
        GetFileNameFromApp();

        // OpenFiles also refreshes fileNameAndPath, which Save later uses for its overwrite check.
        OpenFiles(); 
    }

    public void CreateOpenFileDialog()
    {
        // The open dialog starts with the ten most recently written non-AutoSave files.
        fileSort = DialogSaveOpen.FileSort.RECENT_FILES;

        dialogType = DialogType.LOCAL_OPEN;

        String dialogName = "Dialog Select file to open...";

        IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = true;
        GlobalDialogs.SaveLoadDialog(()=> { Open(); }, 
                                     ()=> { Cancel(); },
                                     ()=> { Delete(); },
                                     "Select file to open...", "Open");

        activeDialog = GameObject.Find(dialogName).GetComponent<Dialog>();

        activeDialog.transform.GetComponentInChildren<TMP_Dropdown>().value = (int)fileSort;

        activeDialog.fileNameIF.text = "";
        // Hides the toggle's grandparent object, so the whole auto-save row is absent when
        // opening.
        activeDialog.GetComponentInChildren<Toggle>().transform.parent.parent.gameObject.SetActive(false);

        OpenFiles();
    }

    /// <summary>
    /// Handles a click on a list entry with a double-click rule. A click on a name that differs
    /// from the field restarts the 0.3 s window; a click on the name already in the field confirms
    /// only while that window is open. Example: clicking A at 0 s fills the field and opens the
    /// window; clicking A again at 0.2 s runs the mode's confirm action and closes the dialog; a
    /// second click at 0.5 s would only leave A selected.
    /// </summary>
    private void OnFileSelect(string _fileName)
    {
        if (activeDialog.fileNameIF.text != _fileName)
        {
            if(doubleClickCo != null)
            {
                StopCoroutine(doubleClickCo);
                doubleClickCo = null;
            }
            doubleClickCo = StartCoroutine(DoubleClickFileName());
        }
        else
        {
            if(bDoubleClickPhase == true)
            {
                switch (dialogType)
                {
                    case DialogType.LOCAL_SAVE:
                        Save();
                        break;
                    case DialogType.LOCAL_OPEN:
                        Open();
                        break;
                    case DialogType.SERVER_SAVE:
                        SaveToServer();
                        break;
                    case DialogType.SERVER_OPEN:
                        LoadFromServer();
                        break;
                }

                // The confirm action runs before the close, so it can still read the file name
                // from activeDialog.
                activeDialog.Close(null, true, true);
            }
        }
        
        // Always runs, so even the first click puts the name into the field that every action
        // reads.
        activeDialog.fileNameIF.text = _fileName;
    }

    /// <summary>
    /// The second click doesn't restart this timer, so the window is counted from the first click.
    /// </summary>
    private IEnumerator DoubleClickFileName()
    {
        bDoubleClickPhase = true;
        yield return new WaitForSeconds(0.3f);
        bDoubleClickPhase = false;
        doubleClickCo = null;
    }

    /// <summary>
    /// Returns a warning that blocks saving, or an empty string when saving may go ahead. Only
    /// Rigging Designer requires both a hook and a load in the scene.
    /// </summary>
    private string AppSaveConditionsMessage()
    {
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            if (FindObjectOfType<HookLogic>() == null || FindObjectOfType<LoadLogic>() == null)
            {
                return "Cannot save without a hook and load in the scene";
            }
        }

        return "";
    }

    /// <summary>
    /// Starts a local save. It stores the auto-save preference, stops with a warning if the app
    /// conditions fail, and asks before overwriting a name already in the local list. Nothing
    /// happens when the name field is empty.
    /// </summary>
    private void Save()
    {
        if (!string.IsNullOrEmpty(activeDialog.fileNameIF.text))
        {
            bAutoSaveToServer = activeDialog.GetComponentInChildren<Toggle>().isOn;

            PlayerPrefsUtil.SetBool("AutomaticallySaveToServer", bAutoSaveToServer);

            string nonSaveWarning = AppSaveConditionsMessage();

            if(string.IsNullOrEmpty(nonSaveWarning) == false)
            {
                // Return reopens the save dialog through CancelOverwrite; the Close button's
                // handler does no work.
                DialogPopUp.CreateNew(nonSaveWarning, "Warning!").
                AddButton(CancelOverwrite, "Return", true).
                AddButton(Close, "Close", true).
                HideDoNotShow();

                return;
            }

            // The match is exact and case-sensitive against the names from the last list refresh.
            if (fileNameAndPath.FileList.Contains(activeDialog.fileNameIF.text))
            {
                print("file overwrite warning: " + activeDialog.fileNameIF.text);

                DialogPopUp.CreateNew("Your LOCAL file \"" + activeDialog.fileNameIF.text + "\" will be overwritten!", "Warning!").
                    AddButton(ConfirmOverwrite, "Overwrite", true).
                    AddButton(CancelOverwrite, "Cancel", true).
                    HideDoNotShow();
            }
            else
            {
                ConfirmOverwrite();
            }
        }
    }

    private void Close()
    {

    }

    /// <summary>
    /// Completes a local save; Save also calls it directly when no overwrite warning is needed. The
    /// name goes into LiftPlanInfo before SaveFile runs, and the server copy follows when auto-save
    /// is on.
    /// </summary>
    private void ConfirmOverwrite()
    {
        print("local file saved: " + activeDialog.fileNameIF.text);

        SaveFileNameToApp();

        ixteLixFileIO.SaveFile(activeDialog.fileNameIF.text);

        IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = false;

        // Save set this from the toggle just before, so the server copy follows the toggle as it
        // was at confirmation.
        if (bAutoSaveToServer == true)
        {
            SaveToServer();
        }
    }

    private void SaveFileNameToApp()
    {
        FindObjectOfType<LiftPlanInfo>().Name = activeDialog.fileNameIF.text;
    }

    /// <summary>
    /// Copies the current plan name into the field. A LiftPlanInfo has to exist in the scene for
    /// this to work.
    /// </summary>
    private void GetFileNameFromApp()
    {
        LiftPlanInfo liftPlanInfo = FindObjectOfType<LiftPlanInfo>();
        activeDialog.fileNameIF.text = liftPlanInfo.Name;
    }

    /// <summary>
    /// Reopens the local save dialog, which reloads the name from LiftPlanInfo instead of keeping
    /// the typed one.
    /// </summary>
    private void CancelOverwrite()
    {
        print("file overwrite canceled: " + activeDialog.fileNameIF.text);

        CreateSaveFileDialog();
    }

    /// <summary>
    /// Only the log line depends on the name being non-empty; the reader receives the field as it
    /// is.
    /// </summary>
    private void Open()
    {
        if (!string.IsNullOrEmpty(activeDialog.fileNameIF.text))
        {
            print("file Opened: " + activeDialog.fileNameIF.text);
        }

        liftPlanReader.LoadLocalFile(activeDialog.fileNameIF.text);

        IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = false;
    }

    private void Cancel()
    {
        IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = false;
    }

    /// <summary>
    /// Deletes the selected local file, drops it from the cached list and rebuilds the rows. Input
    /// is unblocked whether or not a name was given.
    /// </summary>
    private void Delete()
    {
        if (!string.IsNullOrEmpty(activeDialog.fileNameIF.text))
        {
            liftPlanWriter.DeleteFile(activeDialog.fileNameIF.text);
            print("local file deleted: " + activeDialog.fileNameIF.text);

            fileNameAndPath.FileList.Remove(activeDialog.fileNameIF.text);

            OpenFiles();
        }

        IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = false;
    }

    /// <summary>
    /// Switches the list filter to the given dropdown index. Server load lists are fetched again
    /// from the server, and every other mode rebuilds the local list.
    /// </summary>
    private void UpdateFileSort(int fileSortType)
    {
        fileSort = (FileSort)fileSortType;

        if (dialogType == DialogType.SERVER_OPEN)
        {
            UpdateFilenameAndPath();
            LoadServerFilesToDialog();
        }
        else
        {
            Utilities.DestroyObjectsInList(listedFiles);
            OpenFiles();
        }
    }

    /// <summary>
    /// Rebuilds filesData from the IO component's current list. Each name is paired with the last
    /// write time of the path at the same index, then the list is sorted and filtered by fileSort.
    /// Example with files "b", "A" and "AutoSave1": ALL_FILES gives A, b; RECOVERY_FILES gives
    /// AutoSave1; RECENT_FILES gives A and b, newest first.
    /// </summary>
    private void UpdateFilenameAndPath()
    {
        ixteLixFileIO.UpdateRecentFileList();

        fileNameAndPath = ixteLixFileIO.FileNameAndPathList;

        filesData.Clear();
        List<files> fileDataBase = new List<files>();

        for (int i = 0; i < fileNameAndPath.FileList.Count; i++)
        {
            fileDataBase.Add(new files(fileNameAndPath.FileList[i], File.GetLastWriteTime(fileNameAndPath.FilePathList[i])));
        }

        switch (fileSort)
        {
            case FileSort.ALL_FILES:
                fileDataBase.Sort(delegate (files x, files y) {
                    // ToLower makes the name order case-insensitive.
                    return x.fileName.ToLower().CompareTo(y.fileName.ToLower());
                });

                for (int i = 0; i < fileDataBase.Count; i++)
                {
                    if (!fileDataBase[i].fileName.Contains("AutoSave"))
                    {
                        filesData.Add(fileDataBase[i]);
                    }
                }

                break;

            case FileSort.RECENT_FILES:
                // Keeps at most ten entries. The loop still scans the rest but adds nothing once
                // count reaches 10.
                int count = 0;
                fileDataBase.Sort(delegate (files x, files y) {
                    return DateTime.Compare(y.dateTime, x.dateTime);
                });

                for (int i = 0; i < fileDataBase.Count; i++)
                {
                    if (count < 10 && !fileDataBase[i].fileName.Contains("AutoSave"))
                    {
                        filesData.Add(fileDataBase[i]);
                        count++;
                    }
                }
                break;

            case FileSort.RECOVERY_FILES:

                fileDataBase.Sort(delegate (files x, files y) {
                    return x.fileName.ToLower().CompareTo(y.fileName.ToLower());
                });

                for (int i = 0; i < fileDataBase.Count; i++)
                {
                    // Recovery is the complement of ALL_FILES: it keeps only names containing
                    // "AutoSave", matched case-sensitively.
                    if (fileDataBase[i].fileName.Contains("AutoSave"))
                    {
                        filesData.Add(fileDataBase[i]);
                    }
                }

                break;
        }
    }

    /// <summary>
    /// Refreshes the local data and replaces the dialog rows; each button receives its filesData
    /// entry and its index.
    /// </summary>
    private void OpenFiles()
    {
        UpdateFilenameAndPath();
        Utilities.DestroyObjectsInList(listedFiles);

        for (int i = 0; i < filesData.Count; i++)
        {
            GameObject go = Instantiate(fileButtonPrefab, activeDialog.ContentContainer);
            var data = go.GetComponent<FilenameButtonData>();
            data.UpdateData(filesData[i], i);
            listedFiles.Add(go);
        }

        Utilities.ApplyColors();
    }

    // Sort Name and Date Functions

    private void SortNames()
    {
        Utilities.DestroyObjectsInList(listedFiles);

        if (dialogType == DialogType.SERVER_OPEN)
        {
            SortNamesServerFiles();
        }
        else
        {
            SortNamesLocalFiles();
        }

        Utilities.ApplyColors();
    }

    /// <summary>
    /// The flag starts false, so the first call sorts Z to A and later calls alternate. The caller
    /// has already destroyed the old rows, so this only adds buttons.
    /// </summary>
    private void SortNamesLocalFiles()
    {
        if (sortNamesUp)
        {
            filesData.Sort(delegate (files x, files y)
            {
                return x.fileName.ToLower().CompareTo(y.fileName.ToLower());
            });
        }
        else
        {
            filesData.Sort(delegate (files x, files y)
            {
                return y.fileName.ToLower().CompareTo(x.fileName.ToLower());
            });
        }

        sortNamesUp = !sortNamesUp;

        for (int i = 0; i < filesData.Count; i++)
        {
            GameObject go = Instantiate(fileButtonPrefab, activeDialog.ContentContainer);
            var data = go.GetComponent<FilenameButtonData>();
            data.UpdateData(filesData[i], i);
            listedFiles.Add(go);
        }
    }

    /// <summary>
    /// Uses the same alternation as the local name sort, keyed on liftPlanName, which
    /// CreateFileList fills from name when it is missing.
    /// </summary>
    private void SortNamesServerFiles()
    {
        if (sortNamesUp)
        {
            serverFileList.Sort(delegate (LiftPlansDTOModel x, LiftPlansDTOModel y)
            {
                return x.liftPlanName.ToLower().CompareTo(y.liftPlanName.ToLower());
            });
        }
        else
        {
            serverFileList.Sort(delegate (LiftPlansDTOModel x, LiftPlansDTOModel y)
            {
                return y.liftPlanName.ToLower().CompareTo(x.liftPlanName.ToLower());
            });
        }

        sortNamesUp = !sortNamesUp;

        for (int i = 0; i < serverFileList.Count; i++)
        {
            GameObject go = Instantiate(fileButtonPrefab, activeDialog.ContentContainer);
            var data = go.GetComponent<FilenameButtonData>();
            data.UpdateData(serverFileList[i].liftPlanName, i);
            listedFiles.Add(go);
        }
    }

    private void SortDates()
    {
        Utilities.DestroyObjectsInList(listedFiles);

        if (dialogType == DialogType.SERVER_OPEN)
        {
            SortDatesServerFiles();
        }
        else
        {
            SortDatesLocalFiles();
        }

        Utilities.ApplyColors();
    }

    /// <summary>
    /// The first call puts the newest file first; later calls alternate.
    /// </summary>
    private void SortDatesLocalFiles()
    {
        if (sortDatesUp)
        {
            filesData.Sort(delegate (files x, files y)
            {
                return DateTime.Compare(x.dateTime, y.dateTime);
            });
        }
        else
        {
            filesData.Sort(delegate (files x, files y)
            {
                return DateTime.Compare(y.dateTime, x.dateTime);
            });
        }

        sortDatesUp = !sortDatesUp;

        for (int i = 0; i < filesData.Count; i++)
        {
            GameObject go = Instantiate(fileButtonPrefab, activeDialog.ContentContainer);
            var data = go.GetComponent<FilenameButtonData>();
            data.UpdateData(filesData[i], i);
            listedFiles.Add(go);
        }
    }

    /// <summary>
    /// Server rows are only reversed, not compared by date, so the result depends on the order in
    /// which the server returned them. The flag is toggled but not read here.
    /// </summary>
    private void SortDatesServerFiles()
    {
        serverFileList.Reverse();

        sortDatesUp = !sortDatesUp;

        for (int i = 0; i < serverFileList.Count; i++)
        {
            GameObject go = Instantiate(fileButtonPrefab, activeDialog.ContentContainer);
            var data = go.GetComponent<FilenameButtonData>();
            data.UpdateData(serverFileList[i].liftPlanName, i);
            listedFiles.Add(go);
        }
    }

    //----------
    //----------   Server File Lists
    //----------
    private void SaveToServer()
    {
        // Checks for an overwrite against serverFileList as last loaded, matching on each entry's
        // name.
        if (!string.IsNullOrEmpty(activeDialog.fileNameIF.text))
        {
            if (serverFileList.Find(x => x.name == activeDialog.fileNameIF.text) != null)
            {
                print("file overwrite warning: " + activeDialog.fileNameIF.text);

                DialogPopUp.CreateNew("Your SERVER file \"" + activeDialog.fileNameIF.text + "\" will be overwritten!", "Warning!").
                    AddButton(ConfirmOverwriteServerFile, "Overwrite", true).
                    AddButton(CancelOverwriteServerFile, "Cancel", true).
                    HideDoNotShow();
            }
            else
            {
                ConfirmOverwriteServerFile();
            }
        }
    }

    /// <summary>
    /// Passes the field name to SaveLocalFileToServer; on the auto-save path, ConfirmOverwrite has
    /// just saved that local file.
    /// </summary>
    private void ConfirmOverwriteServerFile()
    {
        liftPlanReader.SaveLocalFileToServer(activeDialog.fileNameIF.text);

        IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = false;
    }

    /// <summary>
    /// Reopens the server save dialog, which reloads the name from LiftPlanInfo.
    /// </summary>
    private void CancelOverwriteServerFile()
    {
        print("server file overwrite canceled: " + activeDialog.fileNameIF.text);

        CreateSaveToServerDialog();
    }

    /// <summary>
    /// Opens the server save dialog. It lists local files through OpenFiles, while
    /// LoadServerFileList requests the server names and stores them through ServerListLoaded for
    /// the overwrite check.
    /// </summary>
    public void CreateSaveToServerDialog()
    {
        fileSort = DialogSaveOpen.FileSort.ALL_FILES;

        dialogType = DialogType.SERVER_SAVE;

        String dialogName = "Dialog Save To Server...";

        IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = true;
        GlobalDialogs.SaveLoadDialog(()=> { SaveToServer(); }, 
                                     ()=> { Cancel(); },
                                     ()=> { Delete(); },
                                     "Save To Server...", "Save");

        activeDialog = GameObject.Find(dialogName).GetComponent<Dialog>();
        activeDialog.transform.GetComponentInChildren<TMP_Dropdown>().value = (int)fileSort;
        activeDialog.transform.GetComponentInChildren<TMP_Dropdown>().gameObject.SetActive(false);
        activeDialog.fileNameIF.text = "";
        UpdateFilenameAndPath();

        LoadServerFileList();

        GetFileNameFromApp();

        OpenFiles();
    }

    /// <summary>
    /// Opens the server load dialog on the recent list. The auto-save row is hidden when a toggle
    /// is found, and rows come from LoadServerFilesToDialog once the delayer fires.
    /// </summary>
    public void CreateLoadFromServerDialog()
    {
        fileSort = DialogSaveOpen.FileSort.RECENT_FILES;

        dialogType = DialogType.SERVER_OPEN;

        String dialogName = "Dialog Load From Server...";

        IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = true;
        GlobalDialogs.SaveLoadDialog(()=> { LoadFromServer(); }, 
                                     ()=> { Cancel(); },
                                     ()=> { DeleteServerFile(); },
                                     "Load From Server...", "Load");

        activeDialog = GameObject.Find(dialogName).GetComponent<Dialog>();
        activeDialog.transform.GetComponentInChildren<TMP_Dropdown>().value = (int)fileSort;
        Toggle autoSaveToggle = activeDialog.GetComponentInChildren<Toggle>();
        if (autoSaveToggle != null)
        {
            autoSaveToggle.transform.parent.parent.gameObject.SetActive(false);
        }
        activeDialog.fileNameIF.text = "";
        UpdateFilenameAndPath();

        LoadServerFilesToDialog();
    }

    /// <summary>
    /// Nothing happens for an empty name; otherwise the load starts and a loading panel with a
    /// Close button is shown.
    /// </summary>
    private void LoadFromServer()
    {
        if (!string.IsNullOrEmpty(activeDialog.fileNameIF.text))
        {
            LoadServerFile(activeDialog.fileNameIF.text);
            LoadingPanel.OpenActiveLoadingPanel("Loading Rigging Plan", true, "Close");
        }
    }

    /// <summary>
    /// Requests the plan, then hands the read to the delayer, which calls LoadDownloadServerFile
    /// with the plan name and whatever liftPlanManager.currentServerFile holds at that time.
    /// </summary>
    private void LoadServerFile(string liftPlanName)
    {
        if (!string.IsNullOrEmpty(liftPlanName))
        {
            print("Plan Selected: " + liftPlanName);
        }

        liftPlanManager.LoadPlanData(liftPlanName);
        // Reset right after the request, so the delayer's condition, which tests this same field,
        // isn't fed by a value from an earlier load.
        liftPlanManager.currentServerFile = "";

        IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntil(() => LoadDownloadServerFile(liftPlanName), () => string.IsNullOrEmpty(liftPlanManager.currentServerFile));

        IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = false;
    }
    void LoadDownloadServerFile(string liftPlanName)
    {
        liftPlanReader.LoadServerFile(liftPlanName, liftPlanManager.currentServerFile);
    }

    /// <summary>
    /// Deletes the plan named in the field from the server and fetches the list again for the
    /// current sort.
    /// </summary>
    private void DeleteServerFile()
    {
        if (!string.IsNullOrEmpty(activeDialog.fileNameIF.text))
        {
            liftPlanManager.DeletePlan(activeDialog.fileNameIF.text);
            print("server file deleted: " + activeDialog.fileNameIF.text);

            LoadServerFilesToDialog();
        }

        IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = false;
    }

    /// <summary>
    /// Fetches the server list again for the current sort and builds rows in CreateFileList through
    /// the delayer. RECOVERY_FILES makes the same all-plans request as ALL_FILES, and server names
    /// get no AutoSave filtering.
    /// </summary>
    private void LoadServerFilesToDialog()
    {
        // Clearing first means the null test handed to the delayer reflects only the list
        // requested below, not one left from an earlier request.
        liftPlanManager.PlansOnServer = null;

        switch (fileSort)
        {
            case FileSort.RECENT_FILES:
                liftPlanManager.LoadRecentPlansList();
                IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntil(CreateFileList, () => liftPlanManager.PlansOnServer == null);
                break;
            case FileSort.ALL_FILES:
                liftPlanManager.LoadAllPlansList();
                IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntil(CreateFileList, () => liftPlanManager.PlansOnServer == null);
                break;
            case FileSort.RECOVERY_FILES:
                liftPlanManager.LoadAllPlansList();
                IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntil(CreateFileList, () => liftPlanManager.PlansOnServer == null);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Builds rows from the fetched plans. serverFileList becomes the same list object as
    /// PlansOnServer, so filling a missing liftPlanName from name also changes the manager's
    /// entries.
    /// </summary>
    public void CreateFileList()
    {
        serverFileList = liftPlanManager.PlansOnServer;

        Utilities.DestroyObjectsInList(listedFiles);

        for (int i = 0; i < serverFileList.Count; i++)
        {
            GameObject go = Instantiate(fileButtonPrefab, activeDialog.ContentContainer);
            FilenameButtonData data = go.GetComponent<FilenameButtonData>();
            if (serverFileList[i].liftPlanName == null)
            {
                serverFileList[i].liftPlanName = serverFileList[i].name;
            }
            data.UpdateData(serverFileList[i].liftPlanName, i);
            listedFiles.Add(go);
        }

        Utilities.ApplyColors();
    }

    private void LoadServerFileList()
    {
        liftPlanManager.PlansOnServer = null;

        liftPlanManager.LoadAllPlansList();

        IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntil(ServerListLoaded, () => liftPlanManager.PlansOnServer == null);
    }

    /// <summary>
    /// Stores the fetched list without building rows; SaveToServer uses it for the overwrite check.
    /// </summary>
    public void ServerListLoaded()
    {
        serverFileList = liftPlanManager.PlansOnServer;
    }

    /// <summary>
    /// Runs on RiggingPlanDataLoaded. Only in Rigging Designer does it switch the rigging menu to
    /// the details page and reload it, and that needs a RiggingMenuDialog in the scene.
    /// </summary>
    private void OpenDefaultMenu()
    {
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            var riggingMenu = FindObjectOfType<RiggingMenuDialog>();
            riggingMenu.RiggingMenu = RiggingMenuDialog.RiggingMenus.RIGGING_DETAILS;
            riggingMenu.ReloadActiveMenu();
        }
    }
}
