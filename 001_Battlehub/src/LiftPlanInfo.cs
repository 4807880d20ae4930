using UnityEngine;

/// <summary>
/// The description of the open rigging plan, kept on a scene object: its name and what the
/// print shows about it (project, customer, who drew it, when, notes, the print image).
/// </summary>
public class LiftPlanInfo : MonoBehaviour
{
    public string Name = "";
    public string Description = "";
    public string Customer = "";
    public string Project = "";
    public string DrawnBy = "";
    public string Date = "";
    public string Notes = "";
    public string ConfigurationNotes = "";
    public string EquipmentNotes = "";

    /// <summary>
    /// The picture of the scene for the print, as base64 text.
    /// </summary>
    public string PrintImage1 = "";

    /// <summary>
    /// Whether other users of the account can open the plan.
    /// </summary>
    public bool IsPublic;
}
