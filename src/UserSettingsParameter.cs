/*
 * User account settings payload. It holds arrays of owned objects, images, users and user notes,
 * and counters for credits, designer trial uses and certification level. It also holds language,
 * date format and a set of feature and app expiration dates, each kept as a string.
 */
using Sirenix.OdinInspector;
public class UserSettingsParameter : AbstractParameter
{
    #region LiftPlanner Custom Code
    public string[] myObjects { get; set; }
    /// <summary>
    /// The expiration, language and date format strings start non-null, while every string array
    /// starts null.
    /// </summary>
    public string objectsExpirationDate { get; set; } = "";

    public string[] myImages { get; set; }
    public string[] myUsers { get; set; }
    public string[] myUserNotes { get; set; }
    public int credits { get; set; }
    public int trialUses_Designer { get; set; }
    public int certificationLevel { get; set; }
    public string language { get; set; } = "";
    /// <summary>
    /// Defaults to the .NET custom pattern M/d/yyyy, with no leading zeros on month or day and a
    /// four-digit year.
    /// </summary>
    public string dateFormat { get; set; } = "M/d/yyyy";
    public string exportExpirationDate { get; set; } = "";
    public string dealerExpirationDate { get; set; } = "";
    public string dispatchExpirationDate { get; set; } = "";
    public string wT_LoadChartExpirationDate { get; set; } = "";
    public string wT_CraneLoadsExpirationDate { get; set; } = "";
    public string wT_MatCalcExpirationDate { get; set; } = "";
    public string wT_SketchpadExpirationDate { get; set; } = "";
    public string sketchpadAppExpirationDate { get; set; } = "";
    public string riggingAppExpirationDate { get; set; } = "";
    public string jobsiteDesignerAppExpirationDate { get; set; } = "";
    public string tdlpAppExpirationDate { get; set; } = "";
    #endregion

}
