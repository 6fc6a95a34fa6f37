using System;

/// <summary>
/// The game's economy: whether the player has trading clues (the trends of prices).
/// </summary>
public class EconomyManager
{
    [Serializable]
    public class Data
    {
        public bool tradingClues;
    }

    private Data _data = new Data();

    public bool TradingClues
    {
        get { return _data.tradingClues; }
    }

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
}
