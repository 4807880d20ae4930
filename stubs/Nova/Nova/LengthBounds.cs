// Stand-in for Nova.LengthBounds (Nova UI asset): the four side lengths of a margin or padding.
namespace Nova
{
    public struct LengthBounds
    {
        public Length Left;
        public Length Right;
        public Length Top;
        public Length Bottom;
    }
}
