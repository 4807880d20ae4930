/*
 * Second quick-lift page payload. It holds one rigging leg's length, height and angle, a pick
 * point in X and Z, and a rigging type.
 */
using Sirenix.OdinInspector;
using static BackendUIModel;
public class QuickLiftSetupPg2Parameter : AbstractParameter
{
    public InputModelSingle leg1Length = new InputModelSingle();
    public InputModelSingle leg1Height = new InputModelSingle();
    public InputModelSingle leg1Angle = new InputModelSingle();

    public InputModelSingle pickPointX = new InputModelSingle();
    public InputModelSingle pickPointZ = new InputModelSingle();

    /// <summary>
    /// Starts at -1 rather than the int default of 0.
    /// </summary>
    public int riggingType = -1;
}
