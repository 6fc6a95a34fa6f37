/*
 * Runs the game-over dialog through three endings, victory, death in action and giving up, on a
 * new game that each setup saves to the Current and MenuAndCrash slots. Each test shows the dialog
 * and then checks what follows it: score records, achievements, campaign progress, save slots,
 * sounds and the active scene. Frames advances time and updates the Steam manager and the dimmer,
 * which the victory path needs for its fade and score submission. The teardown puts back the
 * camera, the sound and the game time a test may change.
 */
using System;
using System.Linq;
using NUnit.Framework;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

[TestFixture]
public class GameOverDialogTest
{
    /// <summary>
    /// Tagged MainCamera so that Camera.main, which looks up that tag, finds it while the dialog
    /// runs.
    /// </summary>
    private GameObject _camera;

    [SetUp]
    public void StartGame()
    {
        TestHelper.BehindLicenceCheck();
        Application.persistentDataPath = TestHelper.FreshFolder();
        Game.StartNewGame();
        Game.player.Load(new Player.Data { money = 1000, experience = 200 });
        // The date is 400 days past the start date, so a victory records a day mark of 400.
        Game.timeLine.Load(new GameTimeLine.Data { date = GameTimeLine.startDate.AddDays(400) });
        // Both slots are filled so each ending can be checked for which slots it frees and which
        // it keeps.
        Game.SaveGame(ESaveType.Current);
        Game.SaveGame(ESaveType.MenuAndCrash);
        _camera = new GameObject("Main Camera") { tag = "MainCamera" };
        _camera.AddComponent<Camera>();
    }

    [TearDown]
    public void Cleanup()
    {
        Object.Destroy(_camera);
        SoundManager.SoundOn = true;
        Game.ResumeTime();
    }

    /// <summary>
    /// Each frame advances time by one step and then calls Update by name through SendMessage on
    /// the Steam manager and on the dimmer.
    /// </summary>
    private static void Frames(int count)
    {
        // The type is found by its assembly-qualified name in the Game assembly, and its static
        // Instance property is read through reflection.
        var steam = (MonoBehaviour)Type.GetType("SteamManager, Game").GetProperty("Instance").GetValue(null);
        for (int i = 0; i < count; i++)
        {
            TestHelper.Frame(1);
            steam.SendMessage("Update");
            UIManager.instance.Dimmer.SendMessage("Update");
        }
    }

    [Test]
    public void VictoryRecordsTheScoreAndEndsTheCampaign()
    {
        Frames(10);
        UIManager.instance.GameOverDialog.Show(NUGameOverDialog.EType.Victory);

        // Single also asserts that the victory added exactly one score record.
        SpecialModifiersContext.ScoreBoard record = Game.player.ScoreRecords.Single();
        Assert.AreEqual("Campaign", record.id);
        Assert.AreEqual(400, record.dayMark);
        // The context's own board keeps a day mark of 0, so the record does not write back into
        // it.
        Assert.AreEqual(0, SpecialModifiers.Context.scoreBoards[0].dayMark);
        Assert.AreEqual(EGameProgress.CampaignWon, Game.Instance.GameProgress);
        Assert.IsTrue(SteamUserStats.storedAchievements.Contains("QUESTS_WIN_THE_GAME"));
        // A won campaign frees both autosave slots but leaves a readable User save marked
        // CampaignWon.
        Assert.IsNull(SaveGameProvider.FindSlot(ESaveType.Current));
        Assert.IsNull(SaveGameProvider.FindSlot(ESaveType.MenuAndCrash));
        Assert.IsNull(SaveGameProvider.FindSlot(ESaveType.User).corrupted);
        Assert.AreEqual(EGameProgress.CampaignWon, SaveGameProvider.FindSlot(ESaveType.User).ssd.gameProgress);

        // The screen fades out, then the newspaper shows; the score (1000 + 200 * 0.5) is submitted.
        Frames(12);
        Assert.AreEqual(UIManager.instance.NewspaperGameOver, NUDimmer.Top());
        StringAssert.Contains("Your Score <color=#FFCC33FF>1100</color> committed", UIManager.instance.InfoPanel.text.text);
        Assert.IsFalse(UIManager.instance.GameOverDialog.gameObject.activeSelf);
        // One more dimmer update after closing lets the newspaper finish closing before teardown.
        UIManager.instance.NewspaperGameOver.OnCloseAction();
        UIManager.instance.Dimmer.SendMessage("Update");
    }

    [Test]
    public void DeathShowsItsEndAndFreesTheSavesUnderNoSaves()
    {
        // Under NoSaves, death must also free both autosave slots.
        Game.player.Load(new Player.Data { difficultyFlags = EHardcoreOptions.NoSaves });
        NUGameOverDialog dialog = UIManager.instance.GameOverDialog;
        dialog.Show(NUGameOverDialog.EType.WalterKilled);

        Assert.AreEqual(dialog, NUDimmer.Top());
        Assert.AreEqual("Killed", dialog.Caption);
        // No close button is shown, so the Game Over button is the only way out.
        Assert.IsFalse(dialog.CloseButtonShown);
        Assert.AreEqual("Game Over", dialog.buttonText.text);
        StringAssert.StartsWith("Walter has been killed in action.", dialog.infoText.text);
        Assert.AreEqual("1835 - 1871", dialog.datesText.text);
        Assert.IsTrue(dialog.datesText.gameObject.activeSelf);
        Assert.AreEqual("gameover_killed", dialog.picture.sprite.name);
        Assert.IsNull(SaveGameProvider.FindSlot(ESaveType.MenuAndCrash));
        Assert.IsNull(SaveGameProvider.FindSlot(ESaveType.Current));
        // One pooled source plays the game-over sound and the soundtrack changes; SoundOn stays
        // off until Cleanup.
        Assert.AreEqual(1, TestHelper.Playing(SoundManager.AudioSourcePoolTr, "ui_gameOver").Count);
        Assert.AreEqual("music_game_over", Game.soundManager.SoundTrack.CurrentClip.name);
        Assert.IsFalse(SoundManager.SoundOn);

        // The button ends the game and goes back to the menu.
        dialog.transform.Find("Button").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Assert.IsFalse(NUDimmer.Activated());
        Assert.AreEqual("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Test]
    public void GivingUpKeepsTheAutosaveWhenSavesAreAllowed()
    {
        NUGameOverDialog dialog = UIManager.instance.GameOverDialog;
        dialog.Show(NUGameOverDialog.EType.GiveUp);
        Assert.AreEqual("Give Up", dialog.Caption);
        Assert.IsFalse(dialog.datesText.gameObject.activeSelf);
        Assert.AreEqual("gameover_give_up", dialog.picture.sprite.name);
        // Without NoSaves, giving up frees MenuAndCrash but keeps the Current autosave.
        Assert.IsNull(SaveGameProvider.FindSlot(ESaveType.MenuAndCrash));
        Assert.IsNotNull(SaveGameProvider.FindSlot(ESaveType.Current));
        // Closed through its button so the dialog does not stay open for the next test.
        dialog.OnButtonClicked();
    }
}
