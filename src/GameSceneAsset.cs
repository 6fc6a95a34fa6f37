using System;

/// <summary>
/// A reference to a game scene, by its name.
/// </summary>
[Serializable]
public class GameSceneAsset
{
    public string name;
}
