// Stand-in for the Nova grid slice provider delegate (Nova UI asset): sets the layout of one row of a GridView.
namespace Nova
{
    public delegate void GridSlicer(int sliceIndex, GridView gridView, ref GridSlice gridSlice);
}
