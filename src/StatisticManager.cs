using System.Collections.Generic;

/// <summary>
/// The game's statistics: each event sent is logged and kept with its key and value.
/// </summary>
public class StatisticManager
{
    public readonly List<KeyValuePair<EStatKey, string>> sentEvents = new List<KeyValuePair<EStatKey, string>>();

    public void SendEvent(EStatKey key, string value)
    {
        Debug.Log("Statistics event " + key + ": " + value);
        sentEvents.Add(new KeyValuePair<EStatKey, string>(key, value));
    }
}
