using System;

/// <summary>
/// A reference to a world-map NPC area, by its name.
/// </summary>
[Serializable]
public class WMNpcAreaAsset
{
    public string name;

    public WMNpcAreaAsset()
    {
    }

    public WMNpcAreaAsset(string name)
    {
        this.name = name;
    }
}
