using System;

/// <summary>
/// One hardcore option of the game's settings, with its value when it is on.
/// </summary>
[Serializable]
public class DifficultyOptionContext
{
    public EHardcoreOptions option;
    public float value;
}
