using System;

/// <summary>
/// A reference to the station asset of a world-map NPC, by its path.
/// </summary>
[Serializable]
public class StationNpcAsset
{
    public string uri;
}
