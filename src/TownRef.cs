using System;
using Newtonsoft.Json;

/// <summary>
/// A reference to a town, by its name.
/// </summary>
[Serializable]
public class TownRef
{
    public string townName;

    [JsonIgnore]
    public string TownName
    {
        get { return townName; }
    }

    /// <summary>
    /// The node of the town, or -1 when the game has no such town.
    /// </summary>
    [JsonIgnore]
    public int TownId
    {
        get
        {
            WorldMapTown town = Game.wmNodeManager.GetTown(townName);
            return town == null ? -1 : town.ParentId;
        }
    }
}
