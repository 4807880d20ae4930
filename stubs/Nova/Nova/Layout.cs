// Stand-in for Nova.Layout (Nova UI asset): the program imports its static members but takes none.
namespace Nova
{
    public static class Layout
    {
    }
}
