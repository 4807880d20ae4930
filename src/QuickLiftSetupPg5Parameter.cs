/*
 * Fifth quick-lift page payload with setup distance and load distance as floats.
 */
using Sirenix.OdinInspector;
using static BackendUIModel;
public class QuickLiftSetupPg5Parameter : AbstractParameter
{
    public float setupDistance;
    public float loadDistance;
}
