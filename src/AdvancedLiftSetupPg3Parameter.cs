using Sirenix.OdinInspector;
/// <summary>
/// Rigging preset page. An empty errorMessage means the chosen riggingType was accepted.
/// </summary>
public class AdvancedLiftSetupPg3Parameter : AbstractParameter
{
    public int riggingType;
    public string errorMessage;
}
