// Stand-in for UnityEngine.AnimationCurve (Unity engine): a curve's keys (held; named by the save-file type model).
namespace UnityEngine
{
    public class AnimationCurve
    {
        public Keyframe[] keys { get; set; } = new Keyframe[0];
    }
}
