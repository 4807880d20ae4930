/*
 * Rigging hardware payload. It holds panel visibility flags, a rigging leg choice, top and bottom
 * hardware lists, hook and hoist line values, sling, spreader and snatch block inputs with their
 * capacities, warning texts, a centre of gravity and the rigging list text. Every model-typed
 * field except slingTensionText and riggingList is created with the object, so those models start
 * non-null.
 */
using System.Collections.Generic;
using static BackendUIModel;
using Sirenix.OdinInspector;
public class RiggingHardwareParameter : AbstractParameter
{
    public bool hookPanelVisible = false;
    public bool hoistLinePanelVisible = false;

    public DropDownListModel riggingLegList = new DropDownListModel();
    /// <summary>
    /// Both hardware lists start empty rather than null, so entries can be added directly.
    /// </summary>
    public List<RiggingHardwareModel> topHardware = new List<RiggingHardwareModel>();
    public List<RiggingHardwareModel> bottomHardware = new List<RiggingHardwareModel>();

    public int partsOfLine;
    public float headacheBallRadius;
    public float headAcheBallY;

    /// <summary>
    /// Hook height and size use input models, hook weight and name are plain values, and hook
    /// capacity has its own model.
    /// </summary>
    public InputModelSingle hookHeight = new InputModelSingle();
    public InputModelSingle hookSize = new InputModelSingle();
    public float hookWeight;
    public string hookName;
    public RiggingCapacityModel hookCap = new RiggingCapacityModel();

    public float loadLineWeight;
    public float blockWeight;
    public float linePull;

    public bool slingRotationPanelVisible = false;
    public bool slingLengthPanelVisible = false;

    public TextModel slingTensionPanel = new TextModel();
    public TextModel slingLegPanel = new TextModel();

    public string slingTensionText;
    /// <summary>
    /// Sling controls are a rotate toggle, a supporting-legs drop-down and three sling drop-downs
    /// lettered B to D.
    /// </summary>
    public ToggleModel rotateSlingToggle = new ToggleModel();
    public DropDownListModel supportingLegs = new DropDownListModel();
    public DropDownListModel slingDropDownB = new DropDownListModel();
    public DropDownListModel slingDropDownC = new DropDownListModel();
    public DropDownListModel slingDropDownD = new DropDownListModel();
    public RiggingHardwareModel slingValues = new RiggingHardwareModel();

    /// <summary>
    /// Sling and spreader dimensions use the unit-carrying InputModelSingleUnit, while hook and
    /// snatch block inputs use InputModelSingle.
    /// </summary>
    public InputModelSingleUnit slingDim1 = new InputModelSingleUnit();
    public InputModelSingleUnit slingDim2 = new InputModelSingleUnit();
    public InputModelSingleUnit slingDim3 = new InputModelSingleUnit();

    public TextModel spreaderPanel = new TextModel();
    public InputModelSingleUnit spreaderWeight = new InputModelSingleUnit();
    public RiggingCapacityModel spreaderCapacity = new RiggingCapacityModel();
    /// <summary>
    /// Nine spreader dimension slots, numbered 1 to 9.
    /// </summary>
    public InputModelSingleUnit spreaderDim1 = new InputModelSingleUnit();
    public InputModelSingleUnit spreaderDim2 = new InputModelSingleUnit();
    public InputModelSingleUnit spreaderDim3 = new InputModelSingleUnit();
    public InputModelSingleUnit spreaderDim4 = new InputModelSingleUnit();
    public InputModelSingleUnit spreaderDim5 = new InputModelSingleUnit();
    public InputModelSingleUnit spreaderDim6 = new InputModelSingleUnit();
    public InputModelSingleUnit spreaderDim7 = new InputModelSingleUnit();
    public InputModelSingleUnit spreaderDim8 = new InputModelSingleUnit();
    public InputModelSingleUnit spreaderDim9 = new InputModelSingleUnit();

    /// <summary>
    /// The snatch block panel groups weight, size and diameter inputs with a capacity model.
    /// </summary>
    public TextModel snatchBlockPanel = new TextModel();
    public InputModelSingle snatchWeight = new InputModelSingle();
    public RiggingCapacityModel snatchCapacity = new RiggingCapacityModel();
    public InputModelSingle snactchSize = new InputModelSingle();
    public InputModelSingle snatchDiameter = new InputModelSingle();

    /// <summary>
    /// Choker and basket warnings are text models, each created empty.
    /// </summary>
    public TextModel chokerWarning = new TextModel();
    public TextModel basketWarning = new TextModel();

    public bool loadPanelVisible;

    /// <summary>
    /// The centre of gravity is stored as three separate floats.
    /// </summary>
    public float cogx;
    public float cogy;
    public float cogz;

    /// <summary>
    /// The rigging list is held as one string.
    /// </summary>
    public string riggingList;
}
