using System;

/// <summary>
/// One difficulty option of the game's settings.
/// </summary>
[Serializable]
public class DifficultyOptionContext
{
}
