using System;
using System.Collections.Generic;

/// <summary>
/// The player: money, experience, the hardcore options of the game and the score records.
/// </summary>
public class Player
{
    [Serializable]
    public class Data
    {
        public float money;
        public float experience;
        public EHardcoreOptions difficultyFlags;
        /// <summary>
        /// The game's difficulty, from 0 (easiest) to 1.
        /// </summary>
        public float difficulty;
        /// <summary>
        /// The player's game level, from 0 (L1) to 9 (L10).
        /// </summary>
        public int level;
        public List<ScoreBoard> scoreRecords = new List<ScoreBoard>();
        /// <summary>
        /// The money received (positive) and paid (negative) for each kind of payment.
        /// </summary>
        public Dictionary<EPayment, float> payments = new Dictionary<EPayment, float>();
        /// <summary>
        /// The hero's chest on the train, and the goods (item ids) that the train carries.
        /// </summary>
        public ItemStorage heroChest = new ItemStorage();
        public List<int> goods = new List<int>();
    }

    private Data _data = new Data();

    public float Money
    {
        get { return _data.money; }
    }

    public float Experience
    {
        get { return _data.experience; }
    }

    public EHardcoreOptions DifficultyFlags
    {
        get { return _data.difficultyFlags; }
    }

    public int Level
    {
        get { return _data.level; }
    }

    /// <summary>
    /// The value of a hardcore option when the game has it on (as the settings give it), else 0.
    /// </summary>
    public float DifficultyValue(EHardcoreOptions option)
    {
        if ((DifficultyFlags & option) == 0)
        {
            return 0;
        }
        DifficultyOptionContext context = Array.Find(SpecialModifiers.Context.difficultyOptions, o => o.option == option);
        return context == null ? 0 : context.value;
    }

    public float Difficulty01
    {
        get { return _data.difficulty; }
    }

    /// <summary>
    /// The node of the world map the player is on.
    /// </summary>
    public int CurrentNodeId
    {
        get { return Game.wmNodeManager.CurrentNodeId; }
    }

    public ItemStorage HeroChest
    {
        get { return _data.heroChest; }
    }

    /// <summary>
    /// The name of the town the player is in, or an empty string.
    /// </summary>
    public string CurrentTownName
    {
        get
        {
            WorldMapTown town = Game.wmNodeManager.CurrentTown;
            return town == null ? string.Empty : town.Name;
        }
    }

    /// <summary>
    /// Changes the player's money by amount, booked as that kind of payment; gives the money
    /// changed.
    /// </summary>
    public float ChangeMoney(float amount, EPayment payment)
    {
        _data.money += amount;
        float booked;
        _data.payments.TryGetValue(payment, out booked);
        _data.payments[payment] = booked + amount;
        return amount;
    }

    /// <summary>
    /// Loads that many crates of the goods onto the train; gives their item ids.
    /// </summary>
    public List<int> AddGoods(EEconomyGoodsType type, int quantity)
    {
        List<int> ids = Game.itemManager.CreateGoods(type, quantity);
        _data.goods.AddRange(ids);
        return ids;
    }

    /// <summary>
    /// Takes that many crates of the goods off the train (and, with fromPlatform, off the player's
    /// platform in the current town when the train has too few); tells the player when asked.
    /// </summary>
    public void DeleteGoods(EEconomyGoodsType type, int quantity, bool fromPlatform, bool notify)
    {
        int removed = Game.itemManager.RemoveGoods(_data.goods, type, quantity);
        WorldMapTown town = Game.wmNodeManager.CurrentTown;
        if (fromPlatform && removed < quantity && town != null)
        {
            removed += Game.itemManager.RemoveGoods(Game.itemManager.Platform(town.ParentId), type, quantity - removed);
        }
        if (notify && removed > 0 && UIManager.IsAlive)
        {
            UIManager.instance.InfoPanel.AddText("Lost {goods}".Localize(ELCategory.Quest).Replace("{goods}", EconomyGoods.Localized(type, removed)));
        }
    }

    /// <summary>
    /// Puts that many crates of the goods on the player's platform in the town.
    /// </summary>
    public void AddGoodsToPlayerPlatformInTown(EEconomyGoodsType type, int quantity, int townId)
    {
        Game.itemManager.Platform(townId).AddRange(Game.itemManager.CreateGoods(type, quantity));
    }

    public List<int> Goods
    {
        get { return _data.goods; }
    }

    public List<ScoreBoard> ScoreRecords
    {
        get { return _data.scoreRecords; }
    }

    /// <summary>
    /// The player's score, as the settings rate money and experience.
    /// </summary>
    public int Score
    {
        get
        {
            SpecialModifiersContext context = SpecialModifiers.Context;
            return (int)(Money * context.playerScoreFromMoney + Experience * context.playerScoreFromExp);
        }
    }

    public static Data GetInitData()
    {
        return new Data { money = SpecialModifiers.Context.playerStartMoneyStoryLine };
    }

    public void Load(Data data)
    {
        _data = data;
        _data.heroChest.Link();
    }

    public Data GetSaveData()
    {
        return _data;
    }

    /// <summary>
    /// Keeps the record and submits the player's score to its board's leaderboard.
    /// </summary>
    public void AddScoreRecord(ScoreBoard record)
    {
        _data.scoreRecords.Add(record);
        Singleton<SALManager>.instance.Leaderboards.SubmitScore(record.id, Score);
    }
}
