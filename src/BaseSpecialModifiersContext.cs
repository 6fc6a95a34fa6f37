using System;

/// <summary>
/// The base of the settings that a settings asset holds.
/// </summary>
[Serializable]
public class BaseSpecialModifiersContext
{
}
