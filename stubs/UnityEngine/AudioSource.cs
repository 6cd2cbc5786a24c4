// Stand-in for the Unity engine's AudioSource: plays its clip; it counts as playing until the clip's length has passed or Stop.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private bool _playing;
        private float _startTime;

        public AudioClip clip { get; set; }

        public bool isPlaying
        {
            get { return _playing && clip != null && Time.time < _startTime + clip.length; }
        }

        // Starts the clip from its beginning; nothing happens without a clip.
        public void Play()
        {
            if (clip == null)
            {
                return;
            }
            _playing = true;
            _startTime = Time.time;
        }

        public void Stop()
        {
            _playing = false;
        }
    }
}
