// Stand-in for UnityEngine.Keyframe (Unity engine): one key of an AnimationCurve.
namespace UnityEngine
{
    public struct Keyframe
    {
        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }

        public float time { get; set; }
        public float value { get; set; }
    }
}
