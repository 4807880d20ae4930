using System.Collections.Generic;
using Sirenix.OdinInspector;
using static BackendUIModel;
/// <summary>
/// Lift summary: the load chart rows, the rigging table and sling tensions as the server's HTML
/// text, the boom configuration line and the VPC radius.
/// </summary>
public class LiftSummaryParameter : AbstractParameter
{
    public TextModel boomConfig = new TextModel();
    public InputModelSingle vpcRadius = new InputModelSingle();
    public bool vpcIsLocked;
    public List<ListOfStringModel> data = new List<ListOfStringModel>();
    public string riggingData;
    public string slingData;
}
