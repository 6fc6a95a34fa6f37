using System;
using Newtonsoft.Json;

/// <summary>
/// A reference to a text asset (a dialog) in Resources, by its path.
/// </summary>
[Serializable]
public class TextAssetRef
{
    public string uri;

    public TextAssetRef()
    {
    }

    public TextAssetRef(TextAssetRef other)
    {
        uri = other.uri;
    }

    [JsonIgnore]
    public string Name
    {
        get { return uri; }
    }
}
