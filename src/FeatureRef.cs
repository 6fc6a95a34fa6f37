using System;

/// <summary>
/// A reference to one of the game's features.
/// </summary>
[Serializable]
public class FeatureRef
{
}
