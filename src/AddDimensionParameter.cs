using Sirenix.OdinInspector;
/// <summary>
/// Payload of the AddDimension command. The server sends it with no fields.
/// </summary>
public class AddDimensionParameter : AbstractParameter
{
}
