using System;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// A quest: hidden until shown, then active until completed or failed; its phases, the days left,
/// and the kind of income its money is booked as.
/// </summary>
[Serializable]
public class Quest
{
    public enum EState
    {
        Hidden,
        Shown,
        Active,
        Completed,
        Failed
    }

    public string id;
    public string name;
    public EState state;
    /// <summary>
    /// The game day it was activated on.
    /// </summary>
    public float timeActivated;
    public float daysLeft;
    public EPayment incomeType = EPayment.QuestOther;
    public List<QuestPhase> phases = new List<QuestPhase>();

    [JsonIgnore]
    public bool IsActive
    {
        get { return state == EState.Active; }
    }

    [JsonIgnore]
    public EPayment AbstractIncomeType
    {
        get { return incomeType; }
    }

    /// <summary>
    /// A quest of its own with the same content, by another id.
    /// </summary>
    public Quest Copy(string newId)
    {
        var copy = (Quest)MemberwiseClone();
        copy.id = newId;
        copy.phases = phases.ConvertAll(p => p.Clone());
        return copy;
    }
}
