using System;

/// <summary>
/// A span of the world map: the route between two nodes.
/// </summary>
[Serializable]
public class SpanRef
{
    public int First;
    public int Second;
}
