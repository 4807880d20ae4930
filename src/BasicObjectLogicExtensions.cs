/// <summary>
/// Values of a jobsite object that its panels read as if they were its own methods. The colour
/// is kept out of BasicObjectLogic itself, where a member named Color would hide the Color type
/// from the objects' own code.
/// </summary>
public static class BasicObjectLogicExtensions
{
    /// <summary>
    /// The object's colour from its settings.
    /// </summary>
    public static UnityEngine.Color Color(this BasicObjectLogic aLogic)
    {
        return ColorUtil.ColorFromHex(aLogic.Settings.strColor);
    }
}
