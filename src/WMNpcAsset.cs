using System;

/// <summary>
/// A reference to a world-map NPC's context, by its name.
/// </summary>
[Serializable]
public class WMNpcAsset
{
    public string name;
}
