using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The world map as a game plays it: its towns with their markets, the node the player is on, the
/// town last visited, and what the player saw in the towns visited.
/// </summary>
public class WMNodeManager
{
    [Serializable]
    public class VisitedTown
    {
        public int nodeId;
        public DateTime date;
        public List<EconomyGoods> goods;
    }

    [Serializable]
    public class Data
    {
        public int currentNodeId;
        public int lastVisitedTownId;
        public List<VisitedTown> visitedTowns = new List<VisitedTown>();
        public List<int> subscriptions = new List<int>();
        public WaysData ways = new WaysData();
        /// <summary>
        /// The towns' buildings, with the persons put into them, and their depots, by the town's
        /// node.
        /// </summary>
        public Dictionary<int, List<BuildingData>> buildings = new Dictionary<int, List<BuildingData>>();
        public Dictionary<int, Depo> depots = new Dictionary<int, Depo>();
    }

    private Data _data;

    private readonly List<WMNode> _nodes;

    public List<WorldMapTown> TownList { get; private set; }

    public WMNodeManager()
    {
        TownList = WorldMap.Towns.Select(t => t.GetCopy()).ToList();
        _nodes = WorldMap.NodeContextList.Select(n => new WMNode(n.id)).ToList();
    }

    public WaysData WaysData
    {
        get { return _data.ways; }
    }

    /// <summary>
    /// The towns (their nodes) at most radius steps of route away from the node, a route counting
    /// step, the node's own town left out.
    /// </summary>
    public List<int> TownsByRadius(int nodeId, int radius, int step)
    {
        var distances = new Dictionary<int, int> { { nodeId, 0 } };
        var open = new Queue<int>();
        open.Enqueue(nodeId);
        while (open.Count > 0)
        {
            int node = open.Dequeue();
            foreach (Route route in WorldMap.RouteMatrix.routes)
            {
                int next = route.startNodeId == node ? route.destinationNodeId : route.destinationNodeId == node ? route.startNodeId : -1;
                if (next != -1 && !distances.ContainsKey(next) && distances[node] + step <= radius)
                {
                    distances[next] = distances[node] + step;
                    open.Enqueue(next);
                }
            }
        }
        return TownList.Where(t => t.ParentId != nodeId && distances.ContainsKey(t.ParentId)).Select(t => t.ParentId).ToList();
    }

    public WMNode GetNode(int nodeId)
    {
        return _nodes.Find(n => n.id == nodeId);
    }

    /// <summary>
    /// Puts the NPC's town (its station, if it has one) on the node.
    /// </summary>
    public void CreateNpcTown(int nodeId, WMNpcContext context)
    {
        WMNode node = GetNode(nodeId);
        if (node != null && !string.IsNullOrEmpty(context.stationNpcAsset.uri))
        {
            node.CreateNpcTown(context.TownContext);
        }
    }

    public int CurrentNodeId
    {
        get { return _data.currentNodeId; }
    }

    public int LastVisitedTownId
    {
        get { return _data.lastVisitedTownId; }
    }

    /// <summary>
    /// The town on the player's node, or null.
    /// </summary>
    public WorldMapTown CurrentTown
    {
        get { return GetTown(CurrentNodeId); }
    }

    public WorldMapTown GetTown(string name)
    {
        return TownList.Find(t => t.Name == name);
    }

    public WorldMapTown GetTown(int nodeId)
    {
        return TownList.Find(t => t.ParentId == nodeId);
    }

    /// <summary>
    /// A new game starts in the campaign's start town, which it has seen.
    /// </summary>
    public static Data GetInitData()
    {
        WorldMapTown start = WorldMap.Towns.Find(t => t.Name == SpecialModifiers.Context.startSceneName);
        var data = new Data { currentNodeId = start.ParentId, lastVisitedTownId = start.ParentId };
        data.visitedTowns.Add(new VisitedTown { nodeId = start.ParentId, date = GameTimeLine.startDate, goods = start.Economy.GetCopy().goods });
        foreach (Route route in WorldMap.RouteMatrix.routes)
        {
            data.ways.ways.Add(new WayCellData { first = route.startNodeId, second = route.destinationNodeId });
        }
        return data;
    }

    public void Load(Data data)
    {
        _data = data;
        foreach (VisitedTown visited in data.visitedTowns)
        {
            WorldMapTown town = GetTown(visited.nodeId);
            town.isVisited = true;
            town.Economy.cachedGoods = visited.goods;
            town.Economy.cachedDate = visited.date;
        }
        foreach (int nodeId in data.subscriptions)
        {
            GetTown(nodeId).Economy.HasSubscription = true;
        }
        foreach (WorldMapTown town in TownList)
        {
            if (!data.buildings.ContainsKey(town.ParentId))
            {
                data.buildings[town.ParentId] = town.buildings;
                data.depots[town.ParentId] = new Depo();
            }
            town.buildings = data.buildings[town.ParentId];
            town.Depo = data.depots[town.ParentId];
        }
    }

    public Data GetSaveData()
    {
        return _data;
    }
}
