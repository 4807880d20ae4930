// Stand-in for Nova.HorizontalAlignment (Nova UI asset).
namespace Nova
{
    public enum HorizontalAlignment
    {
        Left = -1,
        Center = 0,
        Right = 1
    }
}
