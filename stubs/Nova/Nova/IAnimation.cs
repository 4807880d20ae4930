// Stand-in for Nova.IAnimation (Nova UI asset): an animation step, called with how far through the animation it is (0 to 1).
namespace Nova
{
    public interface IAnimation
    {
        void Update(float percentDone);
    }
}
