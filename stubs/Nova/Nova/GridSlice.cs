// Stand-in for Nova.GridSlice (Nova UI asset): the layout of one row of a GridView, set by its slice provider.
namespace Nova
{
    public struct GridSlice
    {
        public AutoLayout AutoLayout;
    }
}
