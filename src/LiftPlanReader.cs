/*
 * Loads a saved rigging lift plan from a local file or from server text and rebuilds the rigging
 * scene from it, and also sends local plan files to the server. Both load paths first reset every
 * IO section and, when the Rigging Designer sub-app is active, clear the rigging scene. They then
 * turn the text into lines and defer LoadFile through the frame delayer. Loading runs as a chain:
 * each section parses its lines, the load object is created, then the hook, then custom legs and
 * hardware over successive frames. Finally all layers are built, RiggingPlanDataLoaded is raised
 * and the loading panel is closed.
 */
using Rigging;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using static BaseLogic;

public class LiftPlanReader : MonoBehaviour
{
    string LiftPlanName = "Untitled";
    public LiftPlanInfoIO liftPlanInfoIO = new LiftPlanInfoIO();
    public LiftPlanSettingsIO liftPlanSettingsIO = new LiftPlanSettingsIO();
    public RiggingInfoIO riggingInfoIO = new RiggingInfoIO();
    public JobsiteObjectsIO jobsiteObjectsIO = new JobsiteObjectsIO();
    public PrintAndSearchIO printAndSearchIO = new PrintAndSearchIO();
    /// <summary>
    /// Holds the five section IOs added in Awake. Only ResetIO walks this list, so a new section
    /// must be added here to be reset between loads.
    /// </summary>
    List<LiftPlanIO> liftPlanIOs = new List<LiftPlanIO>();

    public RiggingLiftPlanManager liftPlanManager;
    public LoadingPanel loadingPanel;

    public static event Action RiggingPlanDataLoaded;

    private void Awake()
    {
        liftPlanIOs.Add(liftPlanInfoIO);
        liftPlanIOs.Add(liftPlanSettingsIO);
        liftPlanIOs.Add(riggingInfoIO);
        liftPlanIOs.Add(jobsiteObjectsIO);
        liftPlanIOs.Add(printAndSearchIO);
    }

    public void LoadServerFile(string _fileName, string fileData)
    {
        ResetIO();
        ClearActiveApp();

        // Decodes the few percent-escapes the server text uses. Encoded CRLF pairs become a
        // backtick and escaped quotes are dropped. Literal backslash-r-backslash-n pairs become
        // '+', the separator used by the split below, so any '+' already in the data also starts a
        // new line.
        fileData = fileData.Replace("%3d", "=");
        fileData = fileData.Replace("%20", " ");
        fileData = fileData.Replace("%2c", ",");
        fileData = fileData.Replace("%23", "#");
        fileData = fileData.Replace("%5e", "^");
        fileData = fileData.Replace("%0d%0a", "`");
        fileData = fileData.Replace("\\\"", "");
        fileData = fileData.Replace(@"\r\n", "+");

        string[] sLines = fileData.Split('+');

        IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() => LoadFile(sLines));
    }

    /// <summary>
    /// Re-reads the local plan line by line and rejoins it with AppendLine, so the sent text uses
    /// the platform newline and ends with one. When GetLiftPlanFilename returns null, File.Exists
    /// is false and the file is reported as not found.
    /// </summary>
    public void SaveLocalFileToServer(string _fileName)
    {
        LiftPlanName = _fileName;

        string path = GetLiftPlanFilename();

        if (!System.IO.File.Exists(path))
        {
            print($"file not found: {_fileName}");
            return;
        }

        print($"file sent to server: {_fileName}");

        string[] read = System.IO.File.ReadAllLines(path);

        System.Text.StringBuilder SBServer = new System.Text.StringBuilder();
        for (int i = 0; i < read.Length; i++)
        {
            SBServer.AppendLine(read[i]);
        }

        liftPlanManager.SendPlanData(_fileName, SBServer.ToString());
    }

    public void SaveLocalPrintFileToServer(string _fileName)
    {
        // _fileName is only the name sent to the server. The local file always uses this fixed
        // name, and because it contains "AutoSave", SaveFile skips opening the loading panel.
        string autoSaveName = "PrintInfo_AutoSave";

        LiftPlanName = autoSaveName;

        string path = GetLiftPlanFilename();

        // Deleting the old autosave first means the existence check after SaveFile passes only
        // when this save wrote a new file. SaveFile returns without writing when the hook or load
        // is missing or no file IO object is found.
        if (System.IO.File.Exists(path))
        {
            System.IO.File.Delete(path);
        }

        IXTELIXSingleton<LiftPlanWriter>.Instance.SaveFile(autoSaveName);

        if (!System.IO.File.Exists(path))
        {
            return;
        }

        string[] read = System.IO.File.ReadAllLines(path);

        System.Text.StringBuilder SBServer = new System.Text.StringBuilder();
        for (int i = 0; i < read.Length; i++)
        {
            SBServer.AppendLine(read[i]);
        }

        liftPlanManager.SendPlanPrintData(_fileName, SBServer.ToString());
    }

    public void LoadLocalFile(string _fileName)
    {
        // Reset happens before the existence check, so a missing file still leaves every section
        // empty and the rigging scene cleared.
        ResetIO();
        ClearActiveApp();

        LiftPlanName = _fileName;

        string path = GetLiftPlanFilename();

        if (!System.IO.File.Exists(path))
            return;

        string[] sLines = System.IO.File.ReadAllLines(path);

        IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() => LoadFile(sLines));
    }

    private void ClearActiveApp()
    {
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            IXTELIXSingleton<Rigging.RiggingController>.Instance.ClearEntireRiggingScene();
        }
    }

    public void LoadFile(string[] sLines)
    {
        // The panel stays open through all the deferred steps and is closed only at the end of
        // CreateCustomRiggingHardwareCo.
        loadingPanel.OpenLoadingPanel("Loading File", true, "Cancel");

        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            LoadRiggingPlan(sLines);
        }
    }

    private void LoadRiggingPlan(string[] sLines)
    {
        // index starts at -1 and is advanced once per pass. Each section's LoadData takes it by
        // ref and can move it past the lines it consumes, so each line is offered to the sections
        // in this fixed order until the last line is reached. An empty array skips the loop.
        int index = -1;

        while (index < sLines.Length - 1)
        {
            index++;

            liftPlanInfoIO.LoadData(ref sLines, ref index);
            liftPlanSettingsIO.LoadData(ref sLines, ref index);
            riggingInfoIO.LoadData(ref sLines, ref index);
            jobsiteObjectsIO.LoadData(ref sLines, ref index);
            printAndSearchIO.LoadData(ref sLines, ref index);
        }

        // The load's creation result, as text, names the object to wait for, so the hook is built
        // only once that object exists.
        string parentColliderName = riggingInfoIO.loadSettingsIO.CreateLoad().ToString();

        IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntilObjectLoaded(CreateHookAndRiggingType, parentColliderName);
    }

    void CreateHookAndRiggingType()
    {
        riggingInfoIO.loadSettingsIO.CreateRiggingHook();

        IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(CreateCustomRiggingLegs);
    }

    void CreateCustomRiggingLegs()
    {
        StartCoroutine(CreateCustomRiggingLegsCo());
    }

    System.Collections.IEnumerator CreateCustomRiggingLegsCo()
    {
        riggingInfoIO.ApplyLoadedData();

        List<RiggingLegIO> riggingLegIOs = riggingInfoIO.riggingLegIOs;

        // Custom legs that are neither slings nor the load are created first, one per frame; sling
        // legs follow in a second pass, after all the other legs exist.
        for (int i = 0; i < riggingLegIOs.Count; i++)
        {
            if (riggingLegIOs[i].Type != (int)LayerType.SLINGS && riggingLegIOs[i].Type != (int)LayerType.LOAD)
            {
                riggingLegIOs[i].CreateCustomLegs();
            }

            yield return null;
        }

        for (int i = 0; i < riggingLegIOs.Count; i++)
        {
            if (riggingLegIOs[i].Type == (int)LayerType.SLINGS && riggingLegIOs[i].Type != (int)LayerType.LOAD)
            {
                riggingLegIOs[i].CreateCustomLegs();
            }

            yield return null;
        }

        yield return null;

        IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(CreateCustomRiggingHardware);
    }

    void CreateCustomRiggingHardware()
    {
        StartCoroutine(CreateCustomRiggingHardwareCo());
    }

    System.Collections.IEnumerator CreateCustomRiggingHardwareCo()
    {
        // Hardware is created only after both leg passes finish, again one leg per frame, and the
        // layers are built after that.
        List<RiggingLegIO> riggingLegIOs = riggingInfoIO.riggingLegIOs;

        for (int i = 0; i < riggingLegIOs.Count; i++)
        {
            riggingLegIOs[i].CreateCustomHardware();

            yield return null;
        }

        yield return null;

        IXTELIXSingleton<RiggingComponentFactory>.Instance.CreateAllLayers();

        RiggingPlanDataLoaded?.Invoke();

        loadingPanel.CloseLoadingPlanel();
    }

    public string GetLiftPlanFilename()
    {
        IXTELIXFileIO fileIO = FindObjectOfType<IXTELIXFileIO>();

        if (fileIO == null)
        {
            return null;
        }

        return fileIO.GetFilePath(LiftPlanName);
    }

    void ResetIO()
    {
        for (int i = 0; i < liftPlanIOs.Count; i++)
        {
            liftPlanIOs[i].Reset();
        }

        IDs.Clear();
    }


    public List<int> IDs = new List<int>();

    /// <summary>
    /// Returns the smallest ID of at least 100 that is not yet in IDs and records it. With IDs
    /// {100, 101, 103} it returns 102 and IDs then holds 100 to 103.
    /// </summary>
    public int GetUniqueID()
    {
        int freshID = 100;
        while (IDs.Contains(freshID))
            freshID++;
        IDs.Add(freshID);

        return freshID;
    }
}
