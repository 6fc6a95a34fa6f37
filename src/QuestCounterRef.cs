using System;
using Newtonsoft.Json;

/// <summary>
/// A reference to a quest counter, by its name.
/// </summary>
[Serializable]
public class QuestCounterRef
{
    public string name;

    /// <summary>
    /// The counter, or null when the quests have none of that name (or the name is empty).
    /// </summary>
    [JsonIgnore]
    public QuestCounter Obj
    {
        get
        {
            QuestCounter counter;
            return !string.IsNullOrEmpty(name) && Game.questManager.QuestCounters().TryGetValue(name, out counter) ? counter : null;
        }
    }
}
