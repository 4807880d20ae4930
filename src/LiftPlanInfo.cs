using UnityEngine;

/// <summary>
/// The description of the open rigging plan, kept on a scene object: its name and what the
/// print shows about it (project, customer, who drew it, when, notes, the print image and options).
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
    /// The print options saved with the plan: page layout and type codes, orientation, whether the
    /// 2D scale shows and whether the background keeps its colours.
    /// </summary>
    public int Layout;
    public int Type;
    public bool Landscape;
    public bool Show2dScale;
    public bool ColorBackground;

    /// <summary>
    /// Whether other users of the account can open the plan.
    /// </summary>
    public bool IsPublic;

    /// <summary>
    /// Clears the description for an empty rigging scene.
    /// </summary>
    public void Reset()
    {
        Name = Description = Customer = Project = DrawnBy = Date = Notes = "";
        ConfigurationNotes = EquipmentNotes = PrintImage1 = "";
        IsPublic = Landscape = Show2dScale = ColorBackground = false;
        Layout = Type = 0;
    }
}
