/*
 * Serializable pair of level-up and ability SoundDescs, nested inside other serialized data rather
 * than used as a component.
 */
using System;

[Serializable]
public class SkillSounds
{
    public SoundDesc levelUp;
    public SoundDesc ability;
}
