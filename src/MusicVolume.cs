/*
 * Pushes _volume into an AudioSource whenever it differs from the last applied value, so changes
 * take effect on the next frame.
 */
using UnityEngine;

public class MusicVolume : MonoBehaviour {
    public AudioSource _musicSource;
    public float _volume;
    private float _lastVolume;
    
    void Awake()
    {
        if (_musicSource == null)
        {
            // Without a source the component turns itself off and Update never runs.
            enabled = false;
            return;
        }
        // Seeded from the source, so a matching _volume causes no write.
        _lastVolume = _musicSource.volume;
    }
    void Start()
    {

    }

    void Update()
    {
        if (_lastVolume != _volume)
        {
            _lastVolume = _volume;
            if (_musicSource)
            {
                _musicSource.volume = _volume;
            }
        }
    }
    public float volume { get { return _volume; } set { _volume = value; } }

}
