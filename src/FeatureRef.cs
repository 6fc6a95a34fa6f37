using System;

/// <summary>
/// A reference to one of the game's features, by its name.
/// </summary>
[Serializable]
public class FeatureRef
{
    public string name;

    public override string ToString()
    {
        return name;
    }
}
