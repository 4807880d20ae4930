using Sirenix.OdinInspector;
/// <summary>
/// Payload of the LoadDimension command. The server sends it with no fields.
/// </summary>
public class LoadDimensionParameter : AbstractParameter
{
}
