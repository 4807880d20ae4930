// Stand-in for the animation Run and Loop extensions (Nova UI asset; the program's files reach them through NovaSamples.UIControls alone):
// Run starts an animation and, headless, runs it to its end at once; Loop starts one that repeats until it is cancelled, and headless
// shows its first frame.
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

        public static AnimationHandle Loop<T>(this T animation, float duration) where T : struct, IAnimation
        {
            animation.Update(0f);
            return new AnimationHandle(animation);
        }
    }
}
