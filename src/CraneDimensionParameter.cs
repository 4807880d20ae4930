using Sirenix.OdinInspector;
/// <summary>
/// Payload of the CraneDimension command. The server sends it with no fields.
/// </summary>
public class CraneDimensionParameter : AbstractParameter
{
}
