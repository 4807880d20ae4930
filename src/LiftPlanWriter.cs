/*
 * Writes the active Rigging Designer scene to a plan file and deletes plan files, as a singleton.
 * SaveFile creates a fresh SB and resolves the path through IXTELIXFileIO. It then runs the
 * section saves in a fixed order and writes SB's text to that path, replacing any existing file.
 * The call order in SaveRiggingDesignerFile is the order the sections appear in the file.
 */
using Battlehub.RTEditor;
using Rigging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using static BaseLogic;

public class LiftPlanWriter : IXTELIXSingleton<LiftPlanWriter>
{
    string FullPath = "";
    public StringBuilder SB;
    public LoadingPanel loadingPanel;
    LiftPlanIO liftPlanIO = new LiftPlanIO();

    /// <summary>
    /// Reset to 1 at the start of each Rigging Designer save.
    /// </summary>
    public int currRiggingLayerID = 1;

    public void SaveFile(string fileName)
    {
        SB = new StringBuilder();

        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            if (FindObjectOfType<HookLogic>() == null || FindObjectOfType<LoadLogic>() == null)
            {
                //checks if there is a load attached to the rigging
                return;
            }

            currRiggingLayerID = 1;
        }

        IXTELIXFileIO fileIO = FindObjectOfType<IXTELIXFileIO>();

        if (fileIO == null)
        {
            return;
        }

        FullPath = fileIO.GetFilePath(fileName);

        // Paths that contain the sequence \.lp or are blank after trimming are skipped, and
        // nothing is written.
        if (FullPath.Contains(@"\.lp") || string.IsNullOrEmpty(FullPath.Trim()))
            return;

        // Autosaves run without the loading panel. SaveRiggingDesignerFile closes the panel in
        // either case, before the text reaches the disk.
        if (!fileName.Contains("AutoSave"))
        {
            loadingPanel.OpenLoadingPanel("Saving File", true, "Cancel");
        }


        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            SaveRiggingDesignerFile();
        }

        System.IO.File.WriteAllText(FullPath, SB.ToString());
        UnityEngine.Debug.Log("File Written: " + FullPath);
    }

    void SaveRiggingDesignerFile()
    {
        new LiftPlanInfoIO().Save();
        new LiftPlanSettingsIO().Save();
        new CraneIO().Defaults();
        new RiggingInfoIO().Save();
        new LoadSettingsIO().Save();
        SaveCustomRiggingLegs();
        SaveJobsiteObjects();
        new PrintAndSearchIO().Save();

        loadingPanel.CloseLoadingPlanel();
    }

    /// <summary>
    /// Writes the legs in this order: hoist line, a default leg, load, every other non-sling layer,
    /// then sling layers. Last come rig points for each sling whose lower attachment is the load or
    /// a direct child of it. When no layer of a type exists, Find returns null and that null is
    /// passed to Save.
    /// </summary>
    void SaveCustomRiggingLegs()
    {
        List<RiggingLayer> myList = IXTELIXSingleton<RiggingController>.Instance.ActiveHookRiggingList;

        RiggingLayer loadLayer = myList.Find(_ => _.LayerDescription == LayerType.LOAD);
        RiggingLayer hoistLayer = myList.Find(_ => _.LayerDescription == LayerType.HOIST_LINE);

        new RiggingLegIO().Save(hoistLayer);
        new RiggingLegIO().Defaults();

        new RiggingLegIO().Save(loadLayer);

        List<RiggingLayer> otherLayers = myList.FindAll(_ => _.LayerDescription != LayerType.SLINGS 
            && _.LayerDescription != LayerType.LOAD && _.LayerDescription != LayerType.HOIST_LINE);
        List<RiggingLayer> bellSlingLayers = myList.FindAll(_ => _.LayerDescription == LayerType.SLINGS);

        for (int i = 0; i < otherLayers.Count; i++)
        {
            new RiggingLegIO().Save(otherLayers[i]);
        }

        for (int i = 0; i < bellSlingLayers.Count; i++)
        {
            new RiggingLegIO().Save(bellSlingLayers[i]);
        }

        List<SlingLogic> slings = FindObjectsOfType<SlingLogic>().ToList().FindAll(_ =>
            _.LowerPointAttachedObj().gameObject.GetComponent<LoadLogic>() != null ||
            (_.LowerPointAttachedObj().transform.parent != null &&
            _.LowerPointAttachedObj().transform.parent.gameObject.GetComponent<LoadLogic>() != null));

        for (int i = 0; i < slings.Count; i++)
        {
            new RiggingLegIO().SaveCustomRigPoints(slings[i], loadLayer);
        }
    }

    void SaveJobsiteObjects()
    {
        BasicObjectLogic[] logics = FindObjectsOfType<BasicObjectLogic>();

        for (int i = 0; i < logics.Length; i++)
        {
            // Jobsite objects are numbered from 1 in the order FindObjectsOfType returns them.
            new JobsiteObjectsIO().Save(logics[i], i + 1);
        }
    }

    public void DeleteFile(string fileName)
    {
        IXTELIXFileIO fileIO = FindObjectOfType<IXTELIXFileIO>();

        if (fileIO == null)
        {
            return;
        }

        FullPath = fileIO.GetFilePath(fileName);

        // Uses the same path guards as SaveFile. A missing file is left alone and nothing happens.
        if (FullPath.Contains(@"\.lp") || string.IsNullOrEmpty(FullPath.Trim()))
            return;

        if (System.IO.File.Exists(FullPath))
        {
            System.IO.File.Delete(FullPath);
        }
    }
}
