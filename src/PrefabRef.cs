using System;

/// <summary>
/// A reference to a prefab in Resources, by its path.
/// </summary>
[Serializable]
public class PrefabRef
{
    public string uri;

    [Newtonsoft.Json.JsonIgnore]
    public string Name
    {
        get { return uri; }
    }
}
