// Stand-in for the animation Run extension (Nova UI asset; the program's files reach it through NovaSamples.UIControls alone): starts an
// animation and, headless, runs it to its end at once.
using Nova;

namespace NovaSamples.UIControls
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
