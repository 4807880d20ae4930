namespace Battlehub.RTCommon
{
    /// <summary>
    /// The axis a rigging piece is mirrored on (Y stands for the XZ mirror), None for no mirror and
    /// Vertical for an original piece.
    /// </summary>
    public enum InputAxis
    {
        None,
        X,
        Y,
        Z,
        Vertical
    }
}
