using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// A town's depot: the player's carriages kept there as data, on its repair line or parked.
/// </summary>
public class Depo
{
    [JsonProperty]
    private readonly List<CarriageDataContainer> _repairLine = new List<CarriageDataContainer>();
    [JsonProperty]
    private readonly List<CarriageDataContainer> _parked = new List<CarriageDataContainer>();

    public IEnumerable<CarriageDataContainer> RepairLine
    {
        get { return _repairLine; }
    }

    public void AddCarriage(CarriageDataContainer container, bool inRepair)
    {
        if (inRepair)
        {
            _repairLine.Add(container);
        }
        else
        {
            _parked.Add(container);
        }
    }
}
