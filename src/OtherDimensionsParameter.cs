using Sirenix.OdinInspector;
/// <summary>
/// Payload of the OtherDimensions command. The server sends it with no fields.
/// </summary>
public class OtherDimensionsParameter : AbstractParameter
{
}
