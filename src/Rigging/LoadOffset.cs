namespace Rigging
{
    /// <summary>
    /// Where on the load the rigging is offset to. _DEFAULT keeps the offsets already set.
    /// </summary>
    public enum LoadOffset
    {
        _DEFAULT,
        TOP_CENTER,
        TOP_FRONT,
        TOP_BACK,
        TOP_RIGHT,
        TOP_LEFT,
        BOT_CENTER,
        BOT_FRONT,
        BOT_BACK,
        BOT_RIGHT,
        BOT_LEFT
    }
}
