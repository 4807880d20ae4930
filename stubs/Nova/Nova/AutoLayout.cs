// Stand-in for Nova.AutoLayout (Nova UI asset): the settings a block lays its children out with; no layout is computed headless.
namespace Nova
{
    public struct AutoLayout
    {
        // 0: no auto layout, 1: children in a row along X.
        int axis;

        public float Offset;
        public float Spacing;
        public bool AutoSpace;
        public int Alignment;

        public static AutoLayout Horizontal
        {
            get { return new AutoLayout { axis = 1 }; }
        }
    }
}
