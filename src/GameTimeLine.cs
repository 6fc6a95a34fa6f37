using System;

/// <summary>
/// The game's calendar: the date of the game, from the campaign's start date.
/// </summary>
public class GameTimeLine
{
    public static readonly DateTime startDate = new DateTime(1870, 4, 1);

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
