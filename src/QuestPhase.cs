using System;
using System.Collections.Generic;

/// <summary>
/// A phase of a quest: its steps, the days left for it, and how it ended.
/// </summary>
[Serializable]
public class QuestPhase
{
    public string name;
    public float daysLeft;
    public Quest.EState state = Quest.EState.Active;
    public List<QuestStep> steps = new List<QuestStep>();

    public void Fail()
    {
        state = Quest.EState.Failed;
    }

    public void Complete()
    {
        state = Quest.EState.Completed;
    }

    public QuestPhase Clone()
    {
        var clone = (QuestPhase)MemberwiseClone();
        clone.steps = steps.ConvertAll(s => new QuestStep { text = s.text, pointChecked = s.pointChecked });
        return clone;
    }
}
