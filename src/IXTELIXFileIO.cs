/*
 * Manages the lift-plan save folder under persistentDataPath, split by active sub-app and account.
 * It lists the folder's .lp files into parallel name and path lists for the UI. Saving is handed
 * to the LiftPlanWriter singleton. When no server is required, Awake starts two repeating
 * autosaves. Init must run before the listing methods, because it creates the lists and sets the
 * recent-file paths. OnDestroy stops the autosaves, closes any open streams and unsubscribes from
 * the FileBrowser.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Battlehub.UIControls;
using Battlehub.Utils;
using LitJson;
using Crosstales.FB;
using Crosstales.Common.Util;
using TalraRix;
using NovaEditors;

public class IXTELIXFileIO : MonoBehaviour
{
    /// <summary>
    /// Cached by MyDirectoryInfo and rebuilt when the folder path changes.
    /// </summary>
    private DirectoryInfo m_dInfo;
    private FileStream m_fStream;
    /// <summary>
    /// Set when UpdateRecentFileList creates a missing recent-file text file. It stays open until
    /// OnDestroy.
    /// </summary>
    private FileStream m_recentFileStream;

    #region File Methods
    public FileNameAndPath FileNameAndPathList;
    public int ShortSaveInterval { get; set; } = 5;
    public int MidSaveInerval { get; set; } = 15;
    public int LongSaveInerval { get; set; } = 30;
    [ReadOnly]
    private string m_recentRDFileLocation = null;
    [ReadOnly]
    private string m_recentSPFileLocation = null;
    [ReadOnly]
    private string m_recentTDLPFileLocation = null;
    private FileInfo[] m_recentRiggingPlans;
    private FileInfo[] m_recentSketchPlans;
    private FileInfo[] m_recentLiftPlans;

    private FileInfo[] m_fileInfo = null;
    /// <summary>
    /// FileList[i] and FilePathList[i] always describe the same file, because they are filled
    /// together in one loop. The struct only holds references, so adding through the field changes
    /// the shared lists.
    /// </summary>
    public struct FileNameAndPath
    {
        public List<string> FileList { get; set; }
        public List<string> FilePathList { get; set; }
    }

    public void SaveFile(string fileName)
    {
        IXTELIXSingleton<LiftPlanWriter>.Instance.SaveFile(fileName);
    }
    /// <summary>
    /// Builds persistentDataPath/&lt;ActiveSubApp&gt;/&lt;username_LiftPlans&gt;. The folder is
    /// created on any read where it is missing, so callers always get a folder that exists.
    /// </summary>
    public string SavePath
    {
        get
        {
            string path = Path.Combine(Application.persistentDataPath, IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp.ToString() + "/" + IXTELIXSingleton<DoNotDestroyData>.Instance.Account.username_LiftPlans);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }
    }
    public DirectoryInfo MyDirectoryInfo
    {
        get
        {
            // The DirectoryInfo is cached and rebuilt when the sub-app or account folder changes.
            string path = SavePath;
            // Path.GetFullPath normalises the new path before comparing it with the cached
            // FullName. When the sub-app or user changes, a new DirectoryInfo is built.
            if (m_dInfo == null || m_dInfo.FullName != Path.GetFullPath(path))
            {
                m_dInfo = new DirectoryInfo(path);
            }
            return m_dInfo;
        }
    }
    #endregion

    #region Method Delegation
    private void onOpenFilesComplete(bool selected, string singleFile, string[] files)
    {
        // Logs the selection and the size of the loaded data, or "0" when there is none.
        Debug.Log($"onOpenFilesComplete: {selected} - '{singleFile}' - {(FileBrowser.Instance.CurrentOpenSingleFileData == null ? "0" : BaseHelper.FormatBytesToHRF(FileBrowser.Instance.CurrentOpenSingleFileData.Length))}", this);
    }
    #endregion

    #region Built-In
    private void Awake()
    {
        // When a server is required, no autosave coroutine is started.
        if (!URILibrary.RequiresServer)
        {
            runAutoSaves = true;
            auto1minSave = StartCoroutine(AutoSave1minCo());
            auto5minSave = StartCoroutine(AutoSave5minCo());
        }
    }
    void Start()
    {
        FileBrowser.Instance.OnOpenFilesComplete += onOpenFilesComplete;
    }
    Coroutine auto1minSave;
    IEnumerator AutoSave1minCo()
    {
        while (runAutoSaves)
        {
            // Each loop waits before saving, so the first save comes after 60 seconds. The file
            // name is fixed for each sub-app, for example "<ActiveSubApp>1min_AutoSave".
            yield return new WaitForSeconds(60f);
            SaveFile(IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp.ToString() + "1min_AutoSave");
        }
    }

    Coroutine auto5minSave;
    IEnumerator AutoSave5minCo()
    {
        while (runAutoSaves)
        {
            // The same pattern runs every 300 seconds under its own "5min_AutoSave" name.
            yield return new WaitForSeconds(300f);
            SaveFile(IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp.ToString() + "5min_AutoSave");
        }
    }
    bool runAutoSaves = true;

    void OnDestroy()
    {
        if (auto1minSave != null)
        {
            StopCoroutine(auto1minSave);
        }
        if (auto5minSave != null)
        {
            StopCoroutine(auto5minSave);
        }
        // Clearing the flag also ends any loop that is still running at its next check.
        runAutoSaves = false;
        if (m_fStream is not null)
        {
            m_fStream.Close();
            m_fStream = null;
        }
        if (m_recentFileStream is not null)
        {
            m_recentFileStream.Close();
            m_recentFileStream = null;
        }
        // The null check skips unsubscribing when the FileBrowser instance no longer exists.
        if (FileBrowser.Instance != null) FileBrowser.Instance.OnOpenFilesComplete -= onOpenFilesComplete;
    }
    #endregion

    #region Custom Methods

    public void Init()
    {
        // Deleting this key resets the file-exists warning for the session.
        PlayerPrefs.DeleteKey("FileExistsWarning");
        m_recentRDFileLocation = Application.persistentDataPath + "/RecentRiggingDesigns.txt";
        m_recentSPFileLocation = Application.persistentDataPath + "/RecentSketchPlans.txt";
        m_recentTDLPFileLocation = Application.persistentDataPath + "/RecentLiftPlans.txt";
        FileNameAndPathList = new FileNameAndPath();
        FileNameAndPathList.FileList = new List<string>();
        FileNameAndPathList.FilePathList = new List<string>();
        GetRecentFileLists();
    }

    public void GetRecentFileLists()
    {
        if (Directory.Exists(SavePath))
        {
            // The listing is stored in the rigging array or the lift-plan array, depending on the
            // active sub-app.
            m_fileInfo = this.MyDirectoryInfo.GetFiles("*.lp");
            if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner)
            {
                m_recentRiggingPlans = m_fileInfo;
            }
            else
            {
                m_recentLiftPlans = m_fileInfo;
            }
            // This lists the folder a second time and rebuilds the name and path lists.
            UpdateRecentFileList();
        }
    }
    private void ResetFileList()
    {
        if (FileNameAndPathList.FileList is not null && FileNameAndPathList.FileList.Count > 0)
        {
            FileNameAndPathList.FileList.Clear();
        }
        if (FileNameAndPathList.FilePathList is not null && FileNameAndPathList.FilePathList.Count > 0)
        {
            FileNameAndPathList.FilePathList.Clear();
        }
    }
    public void PopulateFileNameAndPathList()
    {
        // The lists are reset first, so an empty folder clears the previous names.
        ResetFileList();
        if (m_fileInfo is not null && m_fileInfo.Length > 0)
        {
            foreach (var item in m_fileInfo)
            {
                // The UI shows the name without ".lp", for example "crane.lp" becomes "crane". The
                // path list keeps the full path.
                FileNameAndPathList.FileList.Add(item.Name.Replace(".lp", ""));
                FileNameAndPathList.FilePathList.Add(item.FullName);
            }
        }
    }

    public void UpdateRecentFileList()
    {
        m_fileInfo = this.MyDirectoryInfo.GetFiles("*.lp");
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            if (File.Exists(m_recentRDFileLocation) == false)
            {
                // FileMode.Create makes an empty recent-designs file only when none exists. An
                // existing file is left untouched.
                m_recentFileStream = new FileStream(m_recentRDFileLocation, FileMode.Create);
            }
        }
        else if (File.Exists(m_recentTDLPFileLocation) == false)
        {
            m_recentFileStream = new FileStream(m_recentTDLPFileLocation, FileMode.Create);
        }
        PopulateFileNameAndPathList();
    }

    #region Data IO Methods

    /// <summary>
    /// Counts down from int.MaxValue past every id already used as a name under "Jobsite". For an
    /// object inside a "New Game Object" wrapper, the name of its first child is checked. Each
    /// match lowers the id by one and rescans the whole scene. With children named 2147483647 and
    /// 2147483646, the result is 2147483645. A GameObject named "Jobsite" must exist.
    /// </summary>
    private int AssignNewId()
    {
        int id = int.MaxValue;
        SearchJobsiteObstructions(ref id);
        return id;
    }
    private void SearchJobsiteObstructions(ref int id)
    {
        foreach (Transform obstruction in GameObject.Find("Jobsite").transform)
        {
            if (obstruction.name == "New Game Object")
            {
                if (obstruction.childCount > 0 && obstruction.transform.GetChild(0) != null && obstruction.transform.GetChild(0).name == id.ToString())
                {
                    id = int.Parse(obstruction.transform.GetChild(0).name);
                    id = id - 1;
                    SearchJobsiteObstructions(ref id);
                }
            }
            else if (obstruction.name == id.ToString())
            {
                id = int.Parse(obstruction.name);
                id = id - 1;
                SearchJobsiteObstructions(ref id);
            }
        }
    }

    public string GetFilePath(string fileName)
    {
        // Reading SavePath also creates the folder, so the returned path's folder always exists.
        return SavePath + "/" + fileName + ".lp";
    }

    public void OpenSingleFile()
    {
    }

    public void StartFileBrowser()
    {
        // The picker accepts only jpg and png files and opens with the title "Open Image".
        string[] extensions = new string[] { "jpg", "png" };
        if (!string.IsNullOrEmpty(FileBrowser.Instance.OpenSingleFile("Open Image", "", "", extensions)))
        {

        }
    }

    private IEnumerator OpenFileBrowser()
    {
        return null;
    }

    #endregion

    #endregion
}
