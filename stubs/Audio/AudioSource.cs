// Stand-in for UnityEngine's AudioSource: a state holder, no sound is played; a clip plays for its length/pitch.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// volume is never read in this stub; in Unity it scales the source's loudness.
        /// </summary>
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        [System.NonSerialized] float position = -1f;
        [System.NonSerialized] float oneShotLeft;

        public bool isPlaying => position >= 0f || oneShotLeft > 0f;

        public void Play() => position = clip != null ? 0f : -1f;

        public void Stop()
        {
            position = -1f;
            oneShotLeft = 0f;
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null)
            {
                oneShotLeft = Mathf.Max(oneShotLeft, clip.length);
            }
        }

        // Sound runs on unscaled time, as audio ignores Time.timeScale.
        protected internal override void OnEngineFrame()
        {
            float step = Time.unscaledDeltaTime * Mathf.Abs(pitch);
            oneShotLeft -= step;
            if (position < 0f)
            {
                return;
            }
            position += step;
            if (clip == null || (!loop && position >= clip.length))
            {
                position = -1f;
            }
            else if (position >= clip.length)
            {
                position -= clip.length;
            }
        }
    }
}
