using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The quests of a game and their counters: quests are shown, activated, completed or failed by
/// id, and more are made from templates.
/// </summary>
public class QuestManager
{
    private const string DbPath = "Database/Quests/QuestDataBase";

    [Serializable]
    public class Data
    {
        public List<Quest> quests = new List<Quest>();
        public List<QuestCounter> counters = new List<QuestCounter>();
        public int generated;
    }

    private Data _data;

    private static QuestDataBase DataBase
    {
        get { return Preloader.LoadGameObject(DbPath).GetComponent<QuestDataBase>(); }
    }

    public static Data GetInitData()
    {
        var data = new Data();
        data.quests.AddRange(DataBase.quests.Select(q => q.Copy(q.id)));
        data.counters.AddRange(DataBase.counters.Select(c => new QuestCounter { name = c.name, counter = c.counter }));
        return data;
    }

    public void Load(Data data)
    {
        _data = data;
    }

    public Data GetSaveData()
    {
        return _data;
    }

    public List<Quest> Quests
    {
        get { return _data.quests; }
    }

    public Quest QuestById(string id)
    {
        return _data.quests.Find(q => q.id == id);
    }

    /// <summary>
    /// A hidden quest becomes shown.
    /// </summary>
    public void ShowQuest(string id)
    {
        Quest quest = QuestById(id);
        if (quest != null && quest.state == Quest.EState.Hidden)
        {
            quest.state = Quest.EState.Shown;
        }
    }

    /// <summary>
    /// A quest not yet ended becomes active, from today.
    /// </summary>
    public void ActivateQuest(string id)
    {
        Quest quest = QuestById(id);
        if (quest != null && quest.state < Quest.EState.Active)
        {
            quest.state = Quest.EState.Active;
            quest.timeActivated = Game.timeLine.GameDays;
        }
    }

    public void CompleteQuest(string id)
    {
        End(id, Quest.EState.Completed);
    }

    public void FailQuest(string id)
    {
        End(id, Quest.EState.Failed);
    }

    private void End(string id, Quest.EState state)
    {
        Quest quest = QuestById(id);
        if (quest != null && quest.state <= Quest.EState.Active)
        {
            quest.state = state;
        }
    }

    /// <summary>
    /// A new quest from the template of that id (null and a log when there is none): its name is
    /// filled from the first of the arguments, which gain the fields its {#random} keys need.
    /// </summary>
    public Quest CreateQuestByTemplate(string id, ref WariantFList args)
    {
        Quest template = DataBase.templates.Find(t => t.id == id);
        if (template == null)
        {
            Debug.LogError("Unknown quest template " + id);
            return null;
        }
        Quest quest = template.Copy(id + "#" + ++_data.generated);
        if (args.Count == 0)
        {
            args.Add(new Wariant());
        }
        args[0].ExpandByBracketedValues(template.name);
        quest.name = args[0].ApplyToText(template.name, true);
        return quest;
    }

    public void AddGeneratedQuest(Quest quest)
    {
        _data.quests.Add(quest);
    }

    public Dictionary<string, QuestCounter> QuestCounters()
    {
        return _data.counters.ToDictionary(c => c.name);
    }

    public void ChangeCounter(QuestCounterRef counterRef, int change)
    {
        QuestCounter counter = counterRef.Obj;
        if (counter != null)
        {
            counter.counter += change;
        }
    }

    public void SetCounter(QuestCounterRef counterRef, int value)
    {
        QuestCounter counter = counterRef.Obj;
        if (counter != null)
        {
            counter.counter = value;
        }
    }
}
