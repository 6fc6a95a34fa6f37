using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A town of the world map, on its node: its name, its government and its market.
/// </summary>
[Serializable]
public class WorldMapTown
{
    public string name;
    public int nodeId;
    public OrganizationRef government;
    public Economy economy;

    [NonSerialized]
    public bool isVisited;

    public string Name
    {
        get { return name; }
    }

    public int ParentId
    {
        get { return nodeId; }
    }

    public Economy Economy
    {
        get { return economy; }
    }

    public bool IsVisited
    {
        get { return isVisited; }
    }

    public List<BuildingData> buildings = new List<BuildingData>();

    /// <summary>
    /// The town's building of that type, made when it has none.
    /// </summary>
    public BuildingData BuildingData(ETownBuilding type)
    {
        BuildingData building = buildings.Find(b => b.type == type);
        if (building == null)
        {
            building = new BuildingData { type = type };
            buildings.Add(building);
        }
        return building;
    }

    /// <summary>
    /// A town of its own, with a market of its own, as a game plays it.
    /// </summary>
    public WorldMapTown GetCopy()
    {
        var copy = (WorldMapTown)MemberwiseClone();
        copy.economy = economy.GetCopy();
        copy.economy.Town = copy;
        copy.buildings = buildings.Select(b => new BuildingData { type = b.type, person = new PersonRef(b.person) }).ToList();
        return copy;
    }

    /// <summary>
    /// The town's depot, as the game keeps it.
    /// </summary>
    public Depo Depo { get; set; }
}
