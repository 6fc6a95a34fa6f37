using UnityEngine;

/// <summary>
/// Makes and plays the sounds of a sound table indexed by ESoundUI.
/// </summary>
public static class SoundHelper
{
    public static void InitSound(Sound[] sounds, ESoundUI type, SoundDesc desc, Transform root)
    {
        sounds[(int)type] = CreateSound(desc, root);
    }

    /// <summary>
    /// A sound for the descriptor, or null when it has no clips.
    /// </summary>
    public static Sound CreateSound(SoundDesc desc, Transform root)
    {
        if (desc == null || desc.sounds == null || desc.sounds.Length == 0)
        {
            return null;
        }
        return new Sound(desc, root);
    }

    public static void PlaySound(Sound[] sounds, ESoundUI type)
    {
        Sound sound = sounds[(int)type];
        if (sound != null)
        {
            sound.Play();
        }
    }
}
