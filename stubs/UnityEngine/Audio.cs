// Stands in for the Unity engine: audio objects. Nothing is heard; sources keep their settings and
// know whether they are playing (a non-looping clip plays for its length in unscaled time).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        float _length;

        AudioClip() { }

        // Unity's AudioClip.Create(name, lengthSamples, channels, frequency, stream), without data.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip._length = frequency > 0 ? (float)lengthSamples / frequency : 0f;
            return clip;
        }

        public float length { get { return _length; } }
    }

    public sealed class AudioListener : Behaviour
    {
    }

    public sealed class AudioSource : Behaviour
    {
        AudioClip _clip;
        float _volume = 1f;
        int _priority = 128;
        bool _loop;
        bool _playing;
        float _startedAt;

        public AudioClip clip { get { return _clip; } set { _clip = value; } }
        public float volume { get { return _volume; } set { _volume = Mathf.Clamp01(value); } }
        // 0 is the highest priority, 256 the lowest.
        public int priority { get { return _priority; } set { _priority = System.Math.Clamp(value, 0, 256); } }
        public bool loop { get { return _loop; } set { _loop = value; } }

        public bool isPlaying
        {
            get
            {
                if (!_playing || _clip == null || !IsLive) return false;
                return _loop || Time.unscaledTime - _startedAt < _clip.length;
            }
        }

        public void Play()
        {
            _playing = true;
            _startedAt = Time.unscaledTime;
        }

        public void Stop() { _playing = false; }
    }
}
