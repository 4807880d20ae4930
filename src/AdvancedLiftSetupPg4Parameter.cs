using System.Collections.Generic;
using Sirenix.OdinInspector;
using static BackendUIModel;
/// <summary>
/// Rigging details page: parts of line, headache ball, load offset and rotation, the weights
/// below the hook, the supported legs, sling tensions and hitch warnings. riggingInfoList holds
/// the rigging type's own dimensions by name.
/// </summary>
public class AdvancedLiftSetupPg4Parameter : AbstractParameter
{
    public int riggingType;
    public InputModelInteger partsOfLine = new InputModelInteger();
    public InputModelSingle headacheR = new InputModelSingle();
    public InputModelSingle headacheY = new InputModelSingle();

    public int riggingOffset;
    public InputModelSingle offsetX = new InputModelSingle();
    public InputModelSingle offsetY = new InputModelSingle();
    public InputModelSingle offsetZ = new InputModelSingle();
    public InputModelSingle rotation = new InputModelSingle();

    public InputModelSingle loadLineWeight = new InputModelSingle();
    public InputModelSingle blockWeight = new InputModelSingle();
    public InputModelSingle hookWeight = new InputModelSingle();
    public InputModelSingle riggingWeight = new InputModelSingle();
    public InputModelSingle rigWeight1 = new InputModelSingle();
    public InputModelSingle rigWeight2 = new InputModelSingle();
    public InputModelSingle rigWeight3 = new InputModelSingle();
    public InputModelSingle rigWeight4 = new InputModelSingle();
    public InputModelSingle rigWeight5 = new InputModelSingle();

    public DropDownListModel supportLegsList = new DropDownListModel();
    public InputModelSingle tension1 = new InputModelSingle();
    public InputModelSingle tension2 = new InputModelSingle();
    public InputModelSingle tension3 = new InputModelSingle();

    public bool showChokerWarning;
    public TextModel showChoker = new TextModel();
    public bool showBasketWarning;

    public List<RiggingInfoModel> riggingInfoList = new List<RiggingInfoModel>();
}
