using System;

/// <summary>
/// An entry of a mini-game database asset: the URI of the asset it lists.
/// </summary>
[Serializable]
public class MiniGameDatabaseEntry
{
    public string uri;
}
