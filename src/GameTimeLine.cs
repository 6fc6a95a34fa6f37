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

    /// <summary>
    /// How much faster game time runs while it is advanced.
    /// </summary>
    public const float AdvanceRate = 10;

    private readonly List<ITimeMinuteUpdateable> _minuteListeners = new List<ITimeMinuteUpdateable>();
    private readonly List<ITimeTickUpdateable> _tickListeners = new List<ITimeTickUpdateable>();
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

    public void RegisterOneTickListener(ITimeTickUpdateable listener)
    {
        if (!_tickListeners.Contains(listener))
        {
            _tickListeners.Add(listener);
        }
    }

    public void UnregisterOneTickListener(ITimeTickUpdateable listener)
    {
        _tickListeners.Remove(listener);
    }

    /// <summary>
    /// Whether game time is stopped.
    /// </summary>
    public bool Paused
    {
        get { return Game.IsPaused; }
    }

    /// <summary>
    /// Whether the player is advancing game time, which then runs AdvanceRate times faster.
    /// </summary>
    public bool IsAdvancing { get; set; }

    /// <summary>
    /// dt seconds of game time pass: a tick, when time runs.
    /// </summary>
    public void Update(float dt)
    {
        if (dt > 0)
        {
            foreach (ITimeTickUpdateable listener in _tickListeners.ToArray())
            {
                listener.OnTickUpdate(1);
            }
        }
        _minutes += dt * MinutesPerSecond * (IsAdvancing ? AdvanceRate : 1);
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
