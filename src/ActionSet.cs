using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Quest actions that are run together, as a quest, an auction or a delayed event runs them.
/// </summary>
[Serializable]
public class ActionSet
{
    public List<QuestAction> actions = new List<QuestAction>();

    public ActionSet()
    {
    }

    public ActionSet(ActionSet other)
    {
        actions = other.actions.Select(a => new QuestAction(a)).ToList();
    }

    public void Run(Quest quest = null)
    {
        foreach (QuestAction action in actions)
        {
            action.Action(true, quest);
        }
    }

    public override string ToString()
    {
        return string.Join(", ", actions.Select(a => a.type.ToString()));
    }
}
