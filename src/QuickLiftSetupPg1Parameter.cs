/*
 * First quick-lift page payload. It holds load weight, height and radius as floats, integer codes
 * for load shape and parts of line, and input models for shape dimensions.
 */
using Sirenix.OdinInspector;
using static BackendUIModel;
public class QuickLiftSetupPg1Parameter : AbstractParameter
{
    public float loadWeight;
    public float loadHeight;
    public float liftRadius;
    public int loadShape;
    public int partsOfLine;

    /// <summary>
    /// Each dimension input is created with the object, so none starts null.
    /// </summary>
    public InputModelSingle height = new InputModelSingle();
    public InputModelSingle width = new InputModelSingle();
    public InputModelSingle length = new InputModelSingle();
    public InputModelSingle diameter = new InputModelSingle();
    public InputModelSingle size = new InputModelSingle();
}
