using System;

/// <summary>
/// The hardcore options of a game, as flags.
/// </summary>
[Flags]
public enum EHardcoreOptions
{
    None = 0,
    NoSaves = 1,
    NPCAggressionLevel = 2
}
