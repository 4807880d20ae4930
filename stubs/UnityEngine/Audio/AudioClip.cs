// Stand-in for UnityEngine.AudioClip (Unity engine): a sound asset; headless it has no samples (length 0).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        AudioClip()
        {
        }

        public float length { get { return 0f; } }
    }
}
