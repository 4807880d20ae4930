/*
 * Third quick-lift page payload. It holds an integer jobsite type plus size inputs for up to three
 * obstructions. Obstruction 1 has length, width and depth, while obstructions 2 and 3 have only
 * depth and length.
 */
using Sirenix.OdinInspector;
using static BackendUIModel;
public class QuickLiftSetupPg3Parameter : AbstractParameter
{
    public int jobsiteType;
    public InputModelSingle obstruction1Length = new InputModelSingle();
    public InputModelSingle obstruction1Width = new InputModelSingle();
    public InputModelSingle obstruction1Depth = new InputModelSingle();
    public InputModelSingle obstruction2Depth = new InputModelSingle();
    public InputModelSingle obstruction2Length = new InputModelSingle();
    public InputModelSingle obstruction3Depth = new InputModelSingle();
    public InputModelSingle obstruction3Length = new InputModelSingle();
}
