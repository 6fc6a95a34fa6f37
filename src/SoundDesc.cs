/*
 * Serializable settings for one sound, read by Sound: candidate clips, looping, volume and pitch
 * ranges, fade speed and a volume curve.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundDesc
{
    public AudioClip[] sounds;

    public AnimationCurve volumeModifier;

    public bool looped;
    public bool randomVolume;
    public bool randomPitch;

    [Range(0.0f, 1.0f)]
    public float minVolume = 1.0f;
    [Range(0.0f, 1.0f)]
    public float maxVolume = 1.0f;

    [Range(0.01f, 3.0f)]
    public float minPitch;
    [Range(0.01f, 3.0f)]
    public float maxPitch;

    /// <summary>
    /// Stop turns this into a fade time of 1/fadeOutSpeed seconds, so 0.5 gives 2 s.
    /// </summary>
    [Range(0.0f, 1.0f)]
    public float fadeOutSpeed;

    public SoundDesc() { }

    public SoundDesc(SoundDesc old)
    {
        // AnimationCurve is a class, so the copy shares this curve, while the clips go into a new
        // array.
        volumeModifier = old.volumeModifier;
        looped = old.looped;
        randomVolume = old.randomVolume;
        minVolume = old.minVolume;
        maxVolume = old.maxVolume;
        randomPitch = old.randomPitch;
        minPitch = old.minPitch;
        maxPitch = old.maxPitch;
        fadeOutSpeed = old.fadeOutSpeed;
        if (old.sounds != null)
        {
            sounds = new AudioClip[old.sounds.Length];
            for (int i = 0, length = old.sounds.Length; i < length; i++)
            {
                sounds[i] = old.sounds[i];
            }
        }
        else
        {
            // A null source array becomes an empty one, so Sound's reads of sounds.Length don't
            // throw.
            sounds = new AudioClip[0];
        }
    }
}
