using System;
using System.Collections.Generic;

/// <summary>
/// The roads of the world map, one for each route.
/// </summary>
[Serializable]
public class WaysData
{
    public List<WayCellData> ways = new List<WayCellData>();

    /// <summary>
    /// The road between the two nodes (either way round), or null.
    /// </summary>
    public WayCellData Get(int first, int second)
    {
        return ways.Find(w => (w.first == first && w.second == second) || (w.first == second && w.second == first));
    }
}
