using Sirenix.OdinInspector;
/// <summary>
/// Payload of the DimensionsMenu command. The server sends it with no fields.
/// </summary>
public class DimensionsMenuParameter : AbstractParameter
{
}
