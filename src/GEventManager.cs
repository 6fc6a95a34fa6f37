using System;
using System.Collections.Generic;

/// <summary>
/// The game's events: actions that run when their day comes.
/// </summary>
public class GEventManager
{
    [Serializable]
    public class Data
    {
        public List<GEvent> events = new List<GEvent>();
    }

    private Data _data;

    public static Data GetInitData()
    {
        return new Data();
    }

    public void Load(Data data)
    {
        _data = data;
    }

    public Data GetSaveData()
    {
        return _data;
    }

    public List<GEvent> Events
    {
        get { return _data.events; }
    }

    /// <summary>
    /// The actions will run in that many days.
    /// </summary>
    public void CreateEvent(ActionSet actions, float days)
    {
        _data.events.Add(new GEvent { date = Game.timeLine.Date.AddDays(days), actions = new ActionSet(actions) });
    }

    /// <summary>
    /// Runs the events whose day has come.
    /// </summary>
    public void Update()
    {
        foreach (GEvent e in _data.events.ToArray())
        {
            if (e.date <= Game.timeLine.Date)
            {
                _data.events.Remove(e);
                e.actions.Run();
                UIManager.instance.UpdateEventPanel();
            }
        }
    }
}
