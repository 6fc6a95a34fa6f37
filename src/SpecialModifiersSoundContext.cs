using System;
using UnityEngine;

/// <summary>
/// The sound settings: the music of the menu and of the stations, the ambient loops of the scenes,
/// fades and the size of the audio source pool.
/// </summary>
[Serializable]
public class SpecialModifiersSoundContext : BaseSpecialModifiersContext
{
    [Header("Music")]
    public AudioClip[] musicMainMenu = new AudioClip[0];
    public AudioClip[] musicStation = new AudioClip[0];
    /// <summary>
    /// Seconds between two tracks.
    /// </summary>
    public float soundTrackDelay;
    public float fadeInTimeSec = 1;
    public float fadeInDelaySec;

    [Header("Ambient")]
    public SoundDesc ambientWorldMap;
    public SoundDesc ambientStation;

    [Header("Pool")]
    public int MaxAudioSourcePoolSize = 32;

    /// <summary>
    /// The ambient loop of a scene type, or null when it has none.
    /// </summary>
    public SoundDesc GetAmbientSound(ESceneType type)
    {
        switch (type)
        {
            case ESceneType.WorldMap:
                return ambientWorldMap;
            case ESceneType.Station:
                return ambientStation;
            default:
                return null;
        }
    }
}
