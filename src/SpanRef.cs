using System;

/// <summary>
/// A span of the world map: the route between two nodes.
/// </summary>
[Serializable]
public class SpanRef
{
    public int First;
    public int Second;

    public SpanRef()
    {
    }

    public SpanRef(SpanRef other)
    {
        First = other.First;
        Second = other.Second;
    }

    /// <summary>
    /// The span as its two ends: the towns on them, else the nodes.
    /// </summary>
    public string Name(bool localize)
    {
        return NodeName(First, localize) + " - " + NodeName(Second, localize);
    }

    private static string NodeName(int nodeId, bool localize)
    {
        WorldMapTown town = Game.wmNodeManager.GetTown(nodeId);
        if (town == null)
        {
            return "#" + nodeId;
        }
        return localize ? town.Name.Localize(ELCategory.Name) : town.Name;
    }
}
