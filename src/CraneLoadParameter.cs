using System.Collections.Generic;
using Sirenix.OdinInspector;
using static BackendUIModel;
/// <summary>
/// Crane loads page: whether the manufacturer's charts or the crane weights are used, the lift
/// figures, the result labels, the crawler and ground settings and the weights the user added.
/// </summary>
public class CraneLoadParameter : AbstractParameter
{
    /// <summary>
    /// Public fields are what LitJson reads and writes, so each field name is its JSON key;
    /// renaming one changes the message.
    /// </summary>
    public ToggleModel manufacturerChartsToggle = new ToggleModel();
    public ToggleModel craneWeightsToggle = new ToggleModel();
    public bool chartsVisible;

    public float liftRadius;
    public float loadWeight;
    public float swingAngle;

    public bool noCraneWeightVisible;
    public bool ignoreWeightsNoteVisible;
    public string message;
    public bool printCraneWeightsVisible;
    public bool printCalcsVisible;

    public TextModel resultsALabel = new TextModel();
    public TextModel resultsBLabel = new TextModel();
    public TextModel resultsCLabel = new TextModel();
    public TextModel resultsDLabel = new TextModel();
    public TextModel resultsFLabel = new TextModel();
    public TextModel results1Label = new TextModel();
    public TextModel results2Label = new TextModel();
    public TextModel maxLabel = new TextModel();
    public float criticalAngle;
    public string backImageURL;

    public bool crawlerDimsVisible;
    public bool crawlerTrackPanelVisible;
    public DropDownListModel crawlerTrackDimensions = new DropDownListModel();
    public DropDownListModel groundSurfaceType = new DropDownListModel();
    public TextModel craneBearingLength = new TextModel();
    public InputModelSingle trackWidth = new InputModelSingle();
    public InputModelSingle trackLength = new InputModelSingle();

    public ListOfToggleValuesModel craneWeights = new ListOfToggleValuesModel();
    public float netLoadWeight;
    /// <summary>
    /// Models and lists start empty, so a reply that leaves a field out keeps an empty value
    /// instead of null.
    /// </summary>
    public List<UserDefinedWeightModel> userDefinedWeights = new List<UserDefinedWeightModel>();
    public DropDownListModel levelList = new DropDownListModel();
}
