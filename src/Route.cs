using System;

/// <summary>
/// A railroad of the world map between two nodes, with its length in miles.
/// </summary>
[Serializable]
public class Route
{
    public int startNodeId;
    public int destinationNodeId;
    public int miles;
}
