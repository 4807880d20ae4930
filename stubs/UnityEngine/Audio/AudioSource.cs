// Stand-in for UnityEngine.AudioSource (Unity engine): playback settings and state, held; no sound is made. A
// played clip counts as playing for its length (0 headless) or until stopped when looping.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        bool m_Playing;
        float m_StartTime;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public bool playOnAwake { get; set; } = true;

        public bool isPlaying
        {
            get
            {
                if (!m_Playing || clip == null || !isActiveAndEnabled) return false;
                return loop || Time.time - m_StartTime < clip.length;
            }
        }

        public void Play()
        {
            m_Playing = true;
            m_StartTime = Time.time;
        }

        public void Stop() { m_Playing = false; }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }
}
