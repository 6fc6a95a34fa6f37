// Stand-in for UnityEngine.AudioSource: it plays its clip for the clip's length in real time
// (looping when loop is set), so isPlaying turns false when the clip ends. Nothing is heard.
namespace UnityEngine
{
    public enum AudioRolloffMode
    {
        Logarithmic,
        Linear,
        Custom
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        /// <summary>
        /// Nothing here reads this flag, so a source never starts by itself, while Unity plays the
        /// clip when a source with playOnAwake is enabled.
        /// </summary>
        public bool playOnAwake = true;
        public float dopplerLevel = 1;
        public AudioRolloffMode rolloffMode;

        private bool _playing;
        private bool _paused;
        private float _startTime;
        private float _position;

        private float Elapsed
        {
            // Playback time here ignores pitch, while in Unity a pitch of 2 ends a clip in half
            // its length.
            get { return _position + (_paused ? 0 : Time.unscaledTime - _startTime); }
        }

        public bool isPlaying
        {
            get
            {
                if (_playing && !loop && (clip == null || Elapsed >= clip.length))
                {
                    Stop();
                }
                return _playing && !_paused;
            }
        }

        public void Play()
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            _playing = true;
            _paused = false;
            _position = 0;
            _startTime = Time.unscaledTime;
        }

        public void Pause()
        {
            if (_playing && !_paused)
            {
                _position = Elapsed;
                _paused = true;
            }
        }

        public void UnPause()
        {
            if (_paused)
            {
                _paused = false;
                _startTime = Time.unscaledTime;
            }
        }

        public void Stop()
        {
            _playing = false;
            _paused = false;
            _position = 0;
        }

        private void OnDisable()
        {
            Stop();
        }
    }
}
