// Stand-in for Nova.RadialFill (Nova UI asset): a UIBlock2D's radial fill settings; nothing is drawn.
namespace Nova
{
    public struct RadialFill
    {
        public float FillAngle;
    }
}
