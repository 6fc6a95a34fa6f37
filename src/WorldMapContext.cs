using System;
using System.Collections.Generic;

/// <summary>
/// The world map's data: its nodes, its routes and its towns as a new game finds them.
/// </summary>
[Serializable]
public class WorldMapContext : BaseContext
{
    public List<NodeContext> nodes = new List<NodeContext>();
    public RouteMatrix routeMatrix = new RouteMatrix();
    public List<WorldMapTown> towns = new List<WorldMapTown>();
}
