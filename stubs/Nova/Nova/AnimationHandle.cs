// Stand-in for Nova.AnimationHandle (Nova UI asset): a running animation; headless an animation runs to its end when it is started.
namespace Nova
{
    public class AnimationHandle
    {
        IAnimation animation;
        bool complete;

        internal AnimationHandle(IAnimation animation)
        {
            this.animation = animation;
        }

        public bool IsComplete()
        {
            return complete;
        }

        public void Complete()
        {
            if (!complete)
            {
                complete = true;
                animation.Update(1f);
            }
        }

        public void Cancel()
        {
            complete = true;
        }
    }
}
