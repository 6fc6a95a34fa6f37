using System;

/// <summary>
/// A reference to a sprite in Resources, by its path.
/// </summary>
[Serializable]
public class SpriteRef
{
    public string uri;

    public SpriteRef()
    {
    }

    public SpriteRef(SpriteRef other)
    {
        uri = other.uri;
    }
}
