// Stand-in for UnityEngine's ParticleSystem: a state holder, no particles; a non-looping system stops after its duration.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool loop = true;
        public float duration = 5f;
        public float emissionRate = 10f;
        [System.NonSerialized] float playTime = -1f;

        public bool isPlaying => playTime >= 0f;

        public void Play() => playTime = 0f;
        public void Stop() => playTime = -1f;
        public void Clear() { }

        protected internal override void OnEngineFrame()
        {
            if (playTime >= 0f)
            {
                playTime += Time.deltaTime;
                if (!loop && playTime >= duration)
                {
                    playTime = -1f;
                }
            }
        }
    }
}
