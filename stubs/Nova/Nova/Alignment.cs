// Stand-in for Nova.Alignment (Nova UI asset): where a block sits in its parent on each axis.
namespace Nova
{
    public struct Alignment
    {
        public HorizontalAlignment X;
        public VerticalAlignment Y;
    }
}
