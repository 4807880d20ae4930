using Sirenix.OdinInspector;
/// <summary>
/// Payload of the DeleteDimension command. The server sends it with no fields.
/// </summary>
public class DeleteDimensionParameter : AbstractParameter
{
}
