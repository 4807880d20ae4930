// Stand-in for Nova.GridView (Nova UI asset): a ListView laid out in rows, each row's layout set by a slice provider; draws nothing.
namespace Nova
{
    public class GridView : ListView
    {
        GridSlicer sliceProvider;

        public void SetSliceProvider(GridSlicer provider)
        {
            sliceProvider = provider;
        }
    }
}
