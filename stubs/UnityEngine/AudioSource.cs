// Stand-in for UnityEngine.AudioSource: plays silently, counting down the clip's length.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        private float left;
        private bool paused;

        public bool isPlaying
        {
            get { return !paused && left > 0f; }
        }

        public void Play()
        {
            PlayDelayed(0f);
        }

        public void PlayDelayed(float delay)
        {
            paused = false;
            left = clip == null ? 0f : loop ? float.PositiveInfinity : delay + clip.length;
        }

        public void Stop()
        {
            left = 0f;
            paused = false;
        }

        public void Pause()
        {
            paused = true;
        }

        public void UnPause()
        {
            paused = false;
        }

        /// <summary>
        /// Always starts playing when enabled, while Unity does so only when playOnAwake is set.
        /// </summary>
        private void OnEnable()
        {
            Play();
        }

        private void Update()
        {
            if (!paused)
            {
                left -= Time.deltaTime;
            }
        }
    }
}
