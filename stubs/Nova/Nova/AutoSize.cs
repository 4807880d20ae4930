// Stand-in for Nova.AutoSize (Nova UI asset): how a block sizes itself along one axis.
namespace Nova
{
    public enum AutoSize
    {
        None,
        Shrink,
        Expand
    }
}
