using System;

/// <summary>
/// A reference to a town, by its name.
/// </summary>
[Serializable]
public class TownRef
{
    public string townName;
}
