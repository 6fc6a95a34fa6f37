using System;
using System.Collections.Generic;

/// <summary>
/// The game's calendar: the date of the game, from the campaign's start date. Game time runs
/// MinutesPerSecond game minutes to a second of game time, and the minute listeners hear of each
/// whole minute passed.
/// </summary>
public class GameTimeLine
{
    public static readonly DateTime startDate = new DateTime(1870, 4, 1);

    public const float MinutesPerSecond = 60;

    private readonly List<ITimeMinuteUpdateable> _minuteListeners = new List<ITimeMinuteUpdateable>();
    private float _minutes;

    [Serializable]
    public class Data
    {
        public DateTime date = startDate;
    }

    public DateTime Date { get; private set; }

    /// <summary>
    /// The whole days since the start of the campaign.
    /// </summary>
    public int GameDays
    {
        get { return (Date - startDate).Days; }
    }

    public void RegisterOneMinuteListener(ITimeMinuteUpdateable listener)
    {
        if (!_minuteListeners.Contains(listener))
        {
            _minuteListeners.Add(listener);
        }
    }

    public void UnregisterOneMinuteListener(ITimeMinuteUpdateable listener)
    {
        _minuteListeners.Remove(listener);
    }

    /// <summary>
    /// dt seconds of game time pass.
    /// </summary>
    public void Update(float dt)
    {
        _minutes += dt * MinutesPerSecond;
        int minutes = (int)_minutes;
        if (minutes == 0)
        {
            return;
        }
        _minutes -= minutes;
        Date = Date.AddMinutes(minutes);
        foreach (ITimeMinuteUpdateable listener in _minuteListeners.ToArray())
        {
            listener.OnMinuteUpdate(minutes);
        }
    }

    public static Data GetInitData()
    {
        return new Data();
    }

    public void Load(Data data)
    {
        Date = data.date;
    }

    public Data GetSaveData()
    {
        return new Data { date = Date };
    }
}
