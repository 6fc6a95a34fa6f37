using System;

/// <summary>
/// A town as its asset describes it: its name and station scene.
/// </summary>
[Serializable]
public class WorldMapTownContext : BaseContext
{
    public string name;
    public GameSceneAsset sceneAsset;

    public WorldMapTownContext GetCopy()
    {
        var copy = (WorldMapTownContext)MemberwiseClone();
        copy.sceneAsset = new GameSceneAsset { name = sceneAsset.name };
        return copy;
    }
}
