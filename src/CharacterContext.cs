using System;

/// <summary>
/// The data of a character, as its holder keeps it.
/// </summary>
[Serializable]
public class CharacterContext : BaseContext
{
}
