using System;
using System.Collections.Generic;

/// <summary>
/// The game's economy: whether the player has trading clues (the trends of prices), the player's
/// station companies, the shares and the auctions.
/// </summary>
public class EconomyManager
{
    [Serializable]
    public class Data
    {
        public bool tradingClues;
        public List<EStationCompanyType> playerCompanies = new List<EStationCompanyType>();
        public ShareManager shares = new ShareManager();
        public AuctionManager auctions = new AuctionManager();
    }

    /// <summary>
    /// The item type of a share of the railroad company, and the person who holds the rival's.
    /// </summary>
    private const int ShareItemTypeID = 60;
    private const int EnemyShareHolderUID = 3;

    private Data _data = new Data();

    public bool TradingClues
    {
        get { return _data.tradingClues; }
    }

    public ShareManager shareManager
    {
        get { return _data.shares; }
    }

    public AuctionManager auctionManager
    {
        get { return _data.auctions; }
    }

    public List<EStationCompanyType> PlayerCompanies
    {
        get { return _data.playerCompanies; }
    }

    /// <summary>
    /// Takes up to count of the player's companies of that type away; gives how many.
    /// </summary>
    public int RemovePlayerCompany(EStationCompanyType type, int count)
    {
        int removed = 0;
        while (removed < count && _data.playerCompanies.Remove(type))
        {
            removed++;
        }
        return removed;
    }

    public static Data GetInitData()
    {
        var data = new Data();
        data.shares.ShareItem = new QuestItemRef(ShareItemTypeID, 1);
        data.shares.enemyShareHolderUID = EnemyShareHolderUID;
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
}
