using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 声音管理
/// Plays sound effects and music on audio sources of a hidden object ("__AudioManager__") that is
/// made on first use and survives scene loads. A source plays at volume x scale of its kind; a
/// change of either applies at once to what is playing. Several musics may play together.
/// </summary>
public class AudioManager : MonoBehaviour
{
    private static AudioManager s_single;
    private static float s_musicVolume = 1;
    private static float s_soundVolume = 1;
    private static float s_musicVoluemScale = 1;
    private static float s_soundVoluemScale = 1;

    // AudioSource priority: 0 is the highest, 256 the lowest.
    private const int s_lowPriority = 256;
    private const int s_hightPriority = 0;

    private List<AudioSource> _sounds = new List<AudioSource>();
    private List<AudioSource> _musics = new List<AudioSource>();
    // Musics being faded out by DecClearMusic.
    private List<AudioSource> _decMusics = new List<AudioSource>();
    private float _decStartTime;
    private float _decTime;

    private static AudioManager single
    {
        get
        {
            if (s_single == null)
            {
                GameObject go = new GameObject("__AudioManager__");
                GameObject.DontDestroyOnLoad(go);
                s_single = go.AddComponent<AudioManager>();
            }
            return s_single;
        }
    }

    /// <summary>
    /// Music slider value, 0 to 1.
    /// </summary>
    public static float musicVolume
    {
        get { return s_musicVolume; }
        set { s_musicVolume = value; ApplyVolume(); }
    }

    /// <summary>
    /// Sound effect slider value, 0 to 1.
    /// </summary>
    public static float soundVolume
    {
        get { return s_soundVolume; }
        set { s_soundVolume = value; ApplyVolume(); }
    }

    /// <summary>
    /// Temporary scale on all music, until it is set again.
    /// </summary>
    public static float musicVoluemScale
    {
        get { return s_musicVoluemScale; }
        set { s_musicVoluemScale = value; ApplyVolume(); }
    }

    /// <summary>
    /// Temporary scale on all sound effects, until it is set again.
    /// </summary>
    public static float soundVoluemScale
    {
        get { return s_soundVoluemScale; }
        set { s_soundVoluemScale = value; ApplyVolume(); }
    }

    /// <summary>
    /// Plays the clip once at the lowest priority.
    /// </summary>
    public static void PlaySoundLow(AudioClip clip)
    {
        single.PlaySound(clip, s_lowPriority);
    }

    /// <summary>
    /// Plays the clip once at the highest priority.
    /// </summary>
    public static void PlaySoundHight(AudioClip clip)
    {
        single.PlaySound(clip, s_hightPriority);
    }

    /// <summary>
    /// Starts the clip as one more music, looping or once.
    /// </summary>
    public static void PlayMusic(AudioClip clip, bool loop)
    {
        AudioSource source = single.FreeSource(single._musics);
        source.clip = clip;
        source.loop = loop;
        source.priority = s_hightPriority;
        source.volume = s_musicVolume * s_musicVoluemScale;
        source.Play();
    }

    /// <summary>
    /// 清除全部音乐: stops every music at once.
    /// </summary>
    public static void ClearMusic()
    {
        if (s_single == null)
        {
            return;
        }
        s_single.StopMusics(s_single._musics);
        s_single._decMusics.Clear();
    }

    /// <summary>
    /// Fades every playing music out over the given seconds, then stops it; 0 or less stops at
    /// once.
    /// </summary>
    public static void DecClearMusic(float time)
    {
        if (s_single == null)
        {
            return;
        }
        if (time <= 0)
        {
            ClearMusic();
            return;
        }
        s_single._decMusics = new List<AudioSource>(s_single._musics);
        s_single._decStartTime = Time.realtimeSinceStartup;
        s_single._decTime = time;
    }

    private static void ApplyVolume()
    {
        if (s_single == null)
        {
            return;
        }
        for (int i = 0; i != s_single._sounds.Count; i++)
        {
            s_single._sounds[i].volume = s_soundVolume * s_soundVoluemScale;
        }
        for (int i = 0; i != s_single._musics.Count; i++)
        {
            if (!s_single._decMusics.Contains(s_single._musics[i]))
            {
                s_single._musics[i].volume = s_musicVolume * s_musicVoluemScale;
            }
        }
    }

    private void PlaySound(AudioClip clip, int priority)
    {
        AudioSource source = FreeSource(_sounds);
        source.clip = clip;
        source.loop = false;
        source.priority = priority;
        source.volume = s_soundVolume * s_soundVoluemScale;
        source.Play();
    }

    /// <summary>
    /// A source of the list that has stopped playing, else a new one added to it.
    /// </summary>
    private AudioSource FreeSource(List<AudioSource> sources)
    {
        for (int i = 0; i != sources.Count; i++)
        {
            if (!sources[i].isPlaying && !_decMusics.Contains(sources[i]))
            {
                return sources[i];
            }
        }
        AudioSource source = gameObject.AddComponent<AudioSource>();
        sources.Add(source);
        return source;
    }

    private void StopMusics(List<AudioSource> musics)
    {
        AudioSource[] stop = musics.ToArray();
        for (int i = 0; i != stop.Length; i++)
        {
            stop[i].Stop();
            stop[i].clip = null;
        }
    }

    /// <summary>
    /// Real time, so a fade also runs while the game is paused.
    /// </summary>
    void Update()
    {
        if (_decMusics.Count == 0)
        {
            return;
        }
        float rate = 1 - (Time.realtimeSinceStartup - _decStartTime) / _decTime;
        if (rate <= 0)
        {
            StopMusics(_decMusics);
            _decMusics.Clear();
            return;
        }
        for (int i = 0; i != _decMusics.Count; i++)
        {
            _decMusics[i].volume = s_musicVolume * s_musicVoluemScale * rate;
        }
    }
}
