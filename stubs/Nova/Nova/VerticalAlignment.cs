// Stand-in for Nova.VerticalAlignment (Nova UI asset).
namespace Nova
{
    public enum VerticalAlignment
    {
        Bottom = -1,
        Center = 0,
        Top = 1
    }
}
