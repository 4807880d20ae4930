// Stand-in for Nova.UIBlockHit (Nova UI asset): the block a raycast hit.
namespace Nova
{
    public struct UIBlockHit
    {
        public UIBlock UIBlock;
    }
}
