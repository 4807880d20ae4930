// Stand-in for Nova.ThreeD<T> (Nova UI asset): one setting per axis (a block's AutoSize).
namespace Nova
{
    public struct ThreeD<T>
    {
        public T X;
        public T Y;
        public T Z;
    }
}
