using System;
using System.Collections.Generic;

/// <summary>
/// The routes of the world map.
/// </summary>
[Serializable]
public class RouteMatrix
{
    public List<Route> routes = new List<Route>();

    /// <summary>
    /// The first route that starts or ends at the node, or null.
    /// </summary>
    public Route GetRouteContainNode(int nodeId)
    {
        return routes.Find(r => r.startNodeId == nodeId || r.destinationNodeId == nodeId);
    }
}
