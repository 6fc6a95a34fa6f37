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
