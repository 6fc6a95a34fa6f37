using System;

/// <summary>
/// A reference to an action scene (a fight), by its name.
/// </summary>
[Serializable]
public class GameActionSceneAsset : GameSceneAsset
{
}
