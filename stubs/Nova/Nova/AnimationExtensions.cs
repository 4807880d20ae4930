// Stand-in for Nova's animation Run extension (Nova UI asset): starts an animation and, headless, runs it to its end at once.
namespace Nova
{
    public static class AnimationExtensions
    {
        public static AnimationHandle Run<T>(this T animation, float duration) where T : struct, IAnimation
        {
            AnimationHandle handle = new AnimationHandle(animation);
            handle.Complete();
            return handle;
        }
    }
}
