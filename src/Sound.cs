/*
 * Plays one SoundDesc through AudioSources borrowed from Game.soundManager, which the constructor
 * registers it with. Play, PlayAt and a delayed Play all go through PlayInternal, which hands back
 * any held source, borrows a fresh one, picks a random clip and sets volume, pitch and looping.
 * Update must run each frame: it starts delayed sounds, rescales volume from the optional
 * providers, restarts looped sounds that stopped and returns finished one-shots to the pool. Stop
 * passes the source to the manager's fade-out, and Destroy unregisters the sound.
 */
using UnityEngine;

public class Sound
{
    public delegate float VolumeKeyProvider();

    public delegate float VolumeProvider();

    private readonly SoundDesc _desc;
    public AudioClip CurrentClip { get; private set; }

    private AudioSource _audio;
    /// <summary>
    /// Volume picked when the clip starts; every later volume is this times the curve multiplier
    /// and the parent volume.
    /// </summary>
    private float _baseVolume;
    private bool _isPlaying;
    private bool _isPaused;
    private int _lastPlayedIndex;
    private readonly Transform _parent;
    private readonly VolumeKeyProvider _volumeKeyProvider;
    private readonly VolumeProvider _volumeProvider;

    private bool _isDelayed;
    private float _timeToPlay;

    public Sound(SoundDesc desc, Transform root, VolumeKeyProvider volumeKeyProvider = null, VolumeProvider volumeProvider = null)
    {
        _volumeKeyProvider = volumeKeyProvider;
        _volumeProvider = volumeProvider;
        if (desc.sounds.Length == 0)
        {
            Debug.LogWarning("There are no sound clips in SoundDesc for " + root.name);
        }
        _desc = desc;
        _parent = root;
        Game.soundManager.Add(this);
    }

    public AudioSource AudioSource
    {
        get { return _audio; }
    }

    private float ParentVolume
    {
        get { return _volumeProvider != null ? _volumeProvider.Invoke() : (SoundManager.SoundOn ? SoundManager.SoundVolume : 0f); }
    }

    public bool IsPlaying
    {
        get { return _isPlaying; }
    }

    public void Destroy()
    {
        if (Game.soundManager != null)
        {
            Game.soundManager.Remove(this, false);
        }
    }

    private AudioClip NextClip()
    {
        var count = _desc.sounds.Length;
        if (count > 0)
        {
            // Offsets the last index by a random 0..count-1, so the same clip can repeat: with
            // count 4, last 2 and offset 3, the result is (2+3)%4 = 1.
            _lastPlayedIndex = (_lastPlayedIndex + Random.Range(0, count)) % count;
            return _desc.sounds[_lastPlayedIndex];
        }
        return null;
    }

    public bool Pause
    {
        set
        {
            // Pausing needs a playing sound and resuming needs a paused one; anything else is
            // ignored.
            if (value && !_isPlaying || !value && !_isPaused)
            {
                return;
            }
            if (_audio)
            {
                if (value)
                {
                    _audio.Pause();
                }
                else
                {
                    _audio.Play();
                }
            }
            _isPaused = value;
        }
    }

    private AudioSource PlayInternal(AudioSource audio)
    {
        // The previous source goes back to the pool before a new one is borrowed, so a sound holds
        // at most one source at a time.
        if (audio) Game.soundManager.Release(audio, true);
        audio = Game.soundManager.GetAudioSource();
        if (audio == null)
        {
            return null;
        }

        CurrentClip = NextClip();
        if (CurrentClip == null)
        {
            // With no clip, the fresh source is returned unused and the caller gets null.
            Game.soundManager.Release(audio, false);
            return null;
        }

        if (_desc == null)
        {
            return null;
        }

        _baseVolume = _desc.randomVolume ? Random.Range(_desc.minVolume, _desc.maxVolume) : _desc.maxVolume;
        // Pitch is only set when randomPitch is on; otherwise the pooled source keeps its current
        // pitch.
        if (_desc.randomPitch)
        {
            audio.pitch = Random.Range(_desc.minPitch, _desc.maxPitch);
        }
        audio.loop = _desc.looped;
        audio.enabled = true;
        audio.volume = _baseVolume * ParentVolume;
        audio.clip = CurrentClip;
        audio.Play();
        _isPlaying = true;
        return audio;
    }

    public void PlayAt(ref Vector3 pos)
    {
        _audio = PlayInternal(_audio);
        if (_audio != null)
        {
            // Places the source in world space without parenting it, unlike Play.
            _audio.transform.position = pos;
        }
    }

    public void Play(float delay = 0.0f)
    {
        if (delay > 0.0f)
        {
            // With Time.time 10 and delay 1.5, the sound starts on the first Update after 11.5.
            _timeToPlay = Time.time + delay;
            _isDelayed = true;
        }
        else
        {
            _audio = PlayInternal(_audio);
            if (_audio != null)
            {
                _audio.transform.parent = _parent;
                _audio.transform.localPosition = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// Returns the fade time in seconds: fadeOutSpeed 0.25 gives 4 s, and 0 gives 0. The source is
    /// handed to FadeOut, not released here, and _audio, a pending delay and the pause are cleared
    /// either way.
    /// </summary>
    public float Stop()
    {
        if (_isPlaying)
        {
            _isPlaying = false;
            if (Game.soundManager != null)
            {
                Game.soundManager.FadeOut(_audio, _desc.fadeOutSpeed);
            }
        }

        _isDelayed = false;
        _isPaused = false;
        _audio = null;
        return _desc.fadeOutSpeed > 0.0f ? 1.0f / _desc.fadeOutSpeed : 0.0f;
    }

    public void Update()
    {
        if (_isDelayed && _timeToPlay < Time.time)
        {
            _audio = PlayInternal(_audio);
            if (_audio != null)
            {
                _audio.transform.parent = _parent;
                _audio.transform.localPosition = Vector3.zero;
            }
            _isDelayed = false;
        }

        if (_audio == null) return;

        var playing = _audio.isPlaying;
        if (playing)
        {
            var multiplier = 1.0f;
            if (_volumeKeyProvider != null)
            {
                if (SpecialModifiers.Context.debugSounds && "brakes_squel" == _desc.sounds[0].name)
                {
                    Debug.Log(Time.realtimeSinceStartup + ". " + "<color=red>" + _audio.name + " / " + _desc.sounds[0].name + "</color> / " + _volumeKeyProvider() + " / " + _desc.volumeModifier.Evaluate(_volumeKeyProvider()));
                }
                multiplier = _desc.volumeModifier.Evaluate(_volumeKeyProvider());
            }
            // Base 0.8, curve 0.5 and parent volume 1 give 0.4; without a key provider the curve
            // is skipped.
            _audio.volume = _baseVolume * multiplier * ParentVolume;
            // A still-playing source needs only the volume refresh.
            if (_isPlaying) return;
        }

        if (_isPlaying && !playing && !_isPaused)
        {
            if (_desc.looped)
            {
                // A looped sound whose source stopped while not paused starts over with a newly
                // picked clip and source.
                Play();
            }
            else
            {
                _isPlaying = false;
                // A finished one-shot gives its source back so the pool can reuse it.
                Game.soundManager.Release(_audio, false);
                _audio = null;
            }
        }
    }
}
