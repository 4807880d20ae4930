/// <summary>
/// Notes and a recipient email address for sharing a sketch plan.
/// </summary>
public class ShareSketchPlanParameter : AbstractParameter
{  
    public string Notes;
    public string SendToEmail;
}
