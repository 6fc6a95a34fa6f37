using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The world map: its nodes, routes and towns, read once from its asset, and the distances along
/// its routes.
/// </summary>
public static class WorldMap
{
    private const string DbPath = "Database/WorldMap/WorldMap";

    private static WorldMapContext _context;

    private static WorldMapContext Context
    {
        get { return _context ?? (_context = Preloader.LoadGameObject(DbPath).GetComponent<WorldMapHolder>().Context); }
    }

    public static List<NodeContext> NodeContextList
    {
        get { return Context.nodes; }
    }

    public static RouteMatrix RouteMatrix
    {
        get { return Context.routeMatrix; }
    }

    /// <summary>
    /// The towns as a new game finds them.
    /// </summary>
    public static List<WorldMapTown> Towns
    {
        get { return Context.towns; }
    }

    /// <summary>
    /// The length in miles of the shortest way along the routes between two nodes, or -1 when
    /// there is none.
    /// </summary>
    public static int GetDistanceBetweenTownsInMiles(int fromNodeId, int toNodeId)
    {
        var distances = new Dictionary<int, int> { { fromNodeId, 0 } };
        var open = new List<int> { fromNodeId };
        while (open.Count > 0)
        {
            int node = open.OrderBy(n => distances[n]).First();
            open.Remove(node);
            if (node == toNodeId)
            {
                return distances[node];
            }
            foreach (Route route in RouteMatrix.routes)
            {
                int next = route.startNodeId == node ? route.destinationNodeId : route.destinationNodeId == node ? route.startNodeId : -1;
                int distance = distances[node] + route.miles;
                int known;
                if (next != -1 && (!distances.TryGetValue(next, out known) || distance < known))
                {
                    distances[next] = distance;
                    open.Add(next);
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Leaves the station for the world map.
    /// </summary>
    public static void EnterWorldMapOrTown()
    {
        Game.SceneType = ESceneType.WorldMap;
        NUScreenLoader.LoadScene(SpecialModifiers.Context.WorldMapSceneName);
    }
}
