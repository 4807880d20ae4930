/*
 * Print setup payload. It holds integer choices for layout, orientation and resolution, free-text
 * title block fields, flags choosing which extra worksheet links to print, and per-crane print
 * options.
 */
using System.Collections.Generic;
using static BackendUIModel;
using Sirenix.OdinInspector;
public class PrintSetupParameter : AbstractParameter
{
    /// <summary>
    /// Layout, orientation and resolution are integer codes, and each defaults to 0.
    /// </summary>
    public int layout = 0;
    public int orientation = 0;
    public int resolution = 0;
    public bool newWorkSheetVisible = false;
    public string title;
    public string project;
    public string projectDescription;
    public string customer;
    public string drawnBy;
    public string dateText;
    public string notes;
    public string equipmentText;
    public string configurationNotes;
    public bool showScale = false;
    public bool showCriticalLiftWorkSheetBetaLink = false;
    public bool showCriticalLiftWorkSheetLink = false;
    public bool showLoadChartLink = false;
    public bool showRiggingListLink = false;
    public bool showCraneMatsLink = false;
    /// <summary>
    /// Starts as an empty list rather than null, so entries can be added without creating it first.
    /// </summary>
    public List<PrintOptionsModel> cranePrintInfo = new List<PrintOptionsModel>();
    public TextModel showCraneLoadsLink = new TextModel();
}
