using Sirenix.OdinInspector;
/// <summary>
/// Payload of the ObstructionDimension command. The server sends it with no fields.
/// </summary>
public class ObstructionDimensionParameter : AbstractParameter
{
}
