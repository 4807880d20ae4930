using Sirenix.OdinInspector;
using static BackendUIModel;
/// <summary>
/// Custom rigging page: the custom legs, the chosen leg's name, attachment points, rotation,
/// angle, mirroring and up to nine dimensions. The add and delete flags ask the server to add a
/// sling, spreader or snatch block, or to delete the leg.
/// </summary>
public class CustomRiggingParameter : AbstractParameter
{
    public DropDownListModel customLegs = new DropDownListModel();
    public int currentCustomLeg;
    public string name;
    public bool noCustomRigging;
    public bool legNotSelected;
    public int riggingType;

    public InputModelSingle upperX = new InputModelSingle();
    public InputModelSingle upperY = new InputModelSingle();
    public InputModelSingle upperZ = new InputModelSingle();
    public int basePoint;
    public InputModelSingle lowerX = new InputModelSingle();
    public InputModelSingle lowerY = new InputModelSingle();
    public InputModelSingle lowerZ = new InputModelSingle();
    public int basePoint2;
    public InputModelSingle rotation = new InputModelSingle();
    public InputModelSingle angle = new InputModelSingle();
    public bool mirrorX;
    public bool mirrorZ;

    public InputModelSingle dim1 = new InputModelSingle();
    public InputModelSingle dim2 = new InputModelSingle();
    public InputModelSingle dim3 = new InputModelSingle();
    public InputModelSingle dim4 = new InputModelSingle();
    public InputModelSingle dim5 = new InputModelSingle();
    public InputModelSingle dim6 = new InputModelSingle();
    public InputModelSingle dim7 = new InputModelSingle();
    public InputModelSingle dim8 = new InputModelSingle();
    public InputModelSingle dim9 = new InputModelSingle();
    public bool showDim1;
    public bool showDim2;
    public bool showDim3;
    public bool showDim4;
    public bool showDim5;
    public bool showDim6;
    public bool showDim7;
    public bool showDim8;
    public bool showDim9;

    public bool addSling;
    public bool addSpreader;
    public bool addSnatchBlock;
    public bool deleteLeg;
}
