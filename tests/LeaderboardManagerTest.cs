/*
 * Tests LeaderboardManager against Steam leaderboards that each setup fills: Campaign and Tycoon,
 * each with 25 other players and the user placed at a chosen rank. Loading takes several frames,
 * so the tests call Update and then SteamAPI.RunCallbacks in a loop (Pump) until the rows and the
 * callback arrive. The tests check which rows are kept around the user, the rank messages for
 * submitted scores, the network errors posted on failure, the score dialog built from the rows,
 * and stored achievements and stats.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using Steamworks;
using UnityEngine;

[TestFixture]
public class LeaderboardManagerTest
{
    /// <summary>
    /// Read once for the fixture; the user's own entries are added under this ID.
    /// </summary>
    private static readonly CSteamID User = SteamUser.GetSteamID();
    private LeaderboardManager _manager;
    private List<bool> _results;

    /// <summary>
    /// The info panel's text, where submission results and network errors appear.
    /// </summary>
    private static string Info
    {
        get { return UIManager.instance.InfoPanel.text.text; }
    }

    /// <summary>
    /// Other players hold ranks 1..25 but the user's, whose score gives the rank asked for.
    /// </summary>
    private static void Players(string board, int userRank)
    {
        for (int i = 1; i <= 25; i++)
        {
            // Player i scores 10000 - i*100, so Player 1 has 9900 and Player 25 has 7500, and each
            // player's date falls on a different day of the same month.
            SteamUserStats.AddEntry(board, new CSteamID((ulong)i), "Player " + i, 10000 - i * 100, new DateTime(1870, 5, i).ToInt());
        }
        // The extra 50 places the user just above the player at the asked rank. For rank 20 the
        // user scores 8050, between Player 19 (8100) and Player 20 (8000), which gives 26 entries
        // in all.
        SteamUserStats.AddEntry(board, User, "Player", 10000 - userRank * 100 + 50, 0);
    }

    [SetUp]
    public void Setup()
    {
        TestHelper.BehindLicenceCheck();
        // Reset here because FailuresPostANetworkError turns it on.
        SteamUserStats.ioFailure = false;
        Players("Campaign", 20);
        Players("Tycoon", 5);
        _manager = new LeaderboardManager();
        _results = new List<bool>();
    }

    /// <summary>
    /// Each frame advances the manager by 0.1 s and then runs pending Steam callbacks; the default
    /// of 20 frames is enough for a full load in these tests.
    /// </summary>
    private void Pump(int frames = 20)
    {
        for (int i = 0; i < frames; i++)
        {
            _manager.Update(0.1f);
            SteamAPI.RunCallbacks();
        }
    }

    [Test]
    public void LoadKeepsTheRowsAroundTheUserAndTheTop()
    {
        _manager.Load(_results.Add);
        _manager.Update(0.1f);
        Assert.IsTrue(_manager.IsBoardLoading("Campaign"));
        // Two updates and one round of callbacks start the load but don't finish it, so no result
        // is reported yet.
        _manager.Update(0.1f);
        SteamAPI.RunCallbacks();
        Assert.AreEqual(0, _results.Count);
        Pump();
        Assert.AreEqual(new[] { true }, _results.ToArray());

        // Around rank 20 come 17..23, then the top 10; around rank 5, 2..8 and then the top 17.
        int[] campaign = _manager.GetScore("Campaign").Select(r => r.rank).ToArray();
        Assert.AreEqual(Enumerable.Range(1, 10).Concat(Enumerable.Range(17, 7)).ToArray(), campaign);
        Assert.AreEqual(Enumerable.Range(1, 17).ToArray(), _manager.GetScore("Tycoon").Select(r => r.rank).ToArray());
        LeaderboardManager.Row first = _manager.GetScore("Campaign")[0];
        Assert.AreEqual("Player 1", first.name);
        Assert.AreEqual(new DateTime(1870, 5, 1), first.date);
        // The count is the 25 other players plus the user.
        Assert.AreEqual(26, _manager.GetTotalEntriesCount("Campaign"));
        Assert.IsTrue(_manager.IsBoardValid("Tycoon"));
        Assert.IsFalse(_manager.IsBoardLoading("Tycoon"));
        // An unknown board reports -1 entries and an empty row list.
        Assert.AreEqual(-1, _manager.GetTotalEntriesCount("Unknown"));
        Assert.AreEqual(0, _manager.GetScore("Unknown").Count);
    }

    [Test]
    public void LoadBoardReloadsOneBoard()
    {
        _manager.LoadBoard("Tycoon", _results.Add);
        // The board stays invalid until its load finishes.
        Assert.IsFalse(_manager.IsBoardValid("Tycoon"));
        Pump();
        Assert.AreEqual(new[] { true }, _results.ToArray());
        Assert.IsTrue(_manager.IsBoardValid("Tycoon"));
        Assert.AreEqual(17, _manager.GetScore("Tycoon").Count);
    }

    [Test]
    public void SubmittedScoresReportTheRank()
    {
        // The static UserID is set on the Steam manager so that submitted scores match the user's
        // entry.
        Type.GetType("SteamManager, Game").GetProperty("UserID").SetValue(null, User.m_SteamID);
        _manager.Load();
        Pump();

        // 9000 ties Player 10's score, and the user lands at rank 11, below the existing entry and
        // up from rank 20.
        _manager.SubmitScore("Campaign", 9000);
        Pump();
        StringAssert.StartsWith("Your Score <color=#FFCC33FF>9000</color> committed to <color=#FFCC33FF>Campaign</color> leaderboard", Info);
        StringAssert.EndsWith("Your new rank is #<color=#FFCC33FF>11</color> (previous rank was #<color=#FFCC33FF>20</color>)", Info);
        Assert.AreEqual(11, _manager.GetScore("Campaign").First(r => r.userId == User.m_SteamID).rank);
        // The user's row takes today's date once the score is in.
        Assert.AreEqual(DateTime.Now.Date, _manager.GetScore("Campaign").First(r => r.userId == User.m_SteamID).date);

        // A lower score keeps the best; the rank comes from the cached row.
        _manager.SubmitScore("Campaign", 10);
        Pump();
        StringAssert.EndsWith("Your rank remains #<color=#FFCC33FF>11</color>", Info);
        Assert.IsFalse(Info.Contains("new rank"));

        // A score submitted while all boards load leaves the load going, its callback kept.
        _manager.Load(_results.Add);
        Pump(3);
        // 9850 lies between Player 1 (9900) and Player 2 (9800), so the user moves up to rank 2.
        _manager.SubmitScore("Campaign", 9850);
        Pump();
        Assert.AreEqual(new[] { true }, _results.ToArray());
        Assert.IsTrue(_manager.IsBoardValid("Tycoon"));
        Assert.AreEqual(2, _manager.GetScore("Campaign").First(r => r.userId == User.m_SteamID).rank);
    }

    [Test]
    public void FailuresPostANetworkError()
    {
        SpecialModifiersContext.ScoreBoard[] boards = SpecialModifiers.Context.scoreBoards;
        // A board with an empty id can't be found, so the load fails; the finally block puts the
        // original boards back even if the load throws.
        SpecialModifiers.Context.scoreBoards = new[] { new SpecialModifiersContext.ScoreBoard { id = string.Empty, name = "Nameless" } };
        try
        {
            var manager = new LeaderboardManager();
            manager.Load(_results.Add);
            for (int i = 0; i < 5; i++)
            {
                manager.Update(0.1f);
                SteamAPI.RunCallbacks();
            }
        }
        finally
        {
            SpecialModifiers.Context.scoreBoards = boards;
        }
        StringAssert.EndsWith("Network Error\n\nCould not find leaderboard", Info);
        Assert.AreEqual(new[] { false }, _results.ToArray());

        _manager.Load(_results.Add);
        // Four frames let the load start before downloads are made to fail.
        Pump(4);
        SteamUserStats.ioFailure = true;
        Pump();
        StringAssert.EndsWith("Network Error\n\nCould not download score", Info);
        Assert.AreEqual(new[] { false, false }, _results.ToArray());

        _manager.SubmitScore("Campaign", 1);
        // One frame is enough for the failure to post; the flag is cleared before the assertion.
        Pump(1);
        SteamUserStats.ioFailure = false;
        StringAssert.EndsWith("Network Error\n\nCould not submit score", Info);
    }

    [Test]
    public void ScoreDialogShowsTheChosenBoard()
    {
        MonoBehaviour steam = (MonoBehaviour)Type.GetType("SteamManager, Game").GetProperty("Instance").GetValue(null);
        ScoreDialog dialog = UIManager.instance.ScoreDialog;
        dialog.Show();
        // The dialog loads its boards through the Steam manager's Update, called here by name.
        for (int i = 0; i < 20; i++)
        {
            steam.SendMessage("Update");
        }
        LeaderboardRow[] rows = dialog.GetComponentsInChildren<LeaderboardRow>();
        // The dialog opens on Campaign with its 17 kept rows. Player 1 with 9900 comes first, odd
        // and even rows alternate backgrounds, and only the user's rank 20 is selected.
        Assert.AreEqual(17, rows.Length);
        Assert.AreEqual("1", rows[0].rank.text);
        Assert.AreEqual("Player 1", rows[0].playerName.text);
        Assert.AreEqual("9900", rows[0].score.text);
        Assert.AreEqual("1870-05-01", rows[0].date.text);
        Assert.IsTrue(rows[0].oddBack.activeSelf && !rows[0].evenBack.activeSelf);
        Assert.IsTrue(rows[1].evenBack.activeSelf);
        Assert.AreEqual(new[] { "20" }, rows.Where(r => r.selected.activeSelf).Select(r => r.rank.text).ToArray());

        // Choosing the second board, Tycoon, rebuilds the rows with the user's rank 5 selected.
        dialog.boardList.value = 1;
        rows = dialog.GetComponentsInChildren<LeaderboardRow>();
        Assert.AreEqual("5", rows.Single(r => r.selected.activeSelf).rank.text);
        dialog.OnCloseAction();
    }

    [Test]
    public void AchievementsAndStatsAreStored()
    {
        SALManager.UnlockAchievement(EAchievement.QUESTS_WIN_THE_GAME);
        Assert.IsTrue(SteamUserStats.storedAchievements.Contains("QUESTS_WIN_THE_GAME"));
        int before;
        SteamUserStats.GetStat("QUESTS_COMPLETED", out before);
        SALManager.IncrementStat(EStat.QUESTS_COMPLETED, 2);
        SALManager.IncrementStat(EStat.QUESTS_COMPLETED, 3);
        // Increments add up: 2 and then 3 give before + 5.
        Assert.AreEqual(before + 5, SteamUserStats.storedStats["QUESTS_COMPLETED"]);
    }
}
