// Stand-in for Nova.Data (Nova UI asset): the data events a list view binds its items with.
namespace Nova
{
    public static class Data
    {
        public struct OnBind<T>
        {
            public T UserData;
            public int Index;

            public OnBind(T userData, int index)
            {
                UserData = userData;
                Index = index;
            }
        }
    }
}
