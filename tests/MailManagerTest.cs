/*
 * Tests MailManager on a new game set to day 3 on the world map, with Unity log messages captured
 * so the warnings for unknown mail ids can be checked. It covers spawning mail from the database,
 * showing mail one dialog at a time once the scene holds a Station and game time passes, and
 * keeping mail through a quick save and load. Teardown removes the log hook before the base
 * cleanup and hides any open dialogs.
 */
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using UnityEngine;

[TestFixture]
public class MailManagerTest : BaseTest
{
    private List<string> _logs;
    private Application.LogCallback _capture;

    [SetUp]
    public override void SetupTest()
    {
        base.SetupTest();
        Application.persistentDataPath = TestHelper.FreshFolder();
        Game.StartNewGame();
        // Day 3 becomes the creation day of any mail spawned in these tests.
        Game.timeLine.Load(new GameTimeLine.Data { date = GameTimeLine.startDate.AddDays(3) });
        Game.SceneType = ESceneType.WorldMap;
        _logs = new List<string>();
        _capture = (text, stack, type) => _logs.Add(text);
        Application.logMessageReceived += _capture;
    }

    [TearDown]
    public override void FinalizeTest()
    {
        Application.logMessageReceived -= _capture;
        UIManager.instance.HideDialogs();
        base.FinalizeTest();
    }

    [Test]
    public void SpawnedMailComesFromTheDatabaseOnce()
    {
        MailManager mail = Game.mailManager;
        mail.SpawnMail(new MailRef("mail-escort"));
        // Spawning the same id twice still gives one mail, and neither mail-dead nor the unknown
        // id adds any.
        mail.SpawnMail(new MailRef("mail-escort"));
        mail.SpawnMail(new MailRef("mail-dead"));
        mail.SpawnMail(new MailRef("mail-none"));
        Assert.Contains("Unknown mail Id mail-none", _logs);
        Mail escort = mail.Mails().Single();
        Assert.AreEqual(3, escort.creationDay);
        Quest quest = Game.questManager.QuestById(escort.data.quest.questId);
        Assert.AreEqual(quest.name, escort.data.subject);
        StringAssert.StartsWith("Escort a traveller to ", quest.name);
        // A MailRef resolves through Obj to the same Mail the manager holds.
        Assert.AreSame(escort, new MailRef("mail-escort").Obj);
        Assert.IsNull(mail.Get(new MailRef("mail-none")));
        Assert.Contains("[MM] Could not find mail with guid mail-none", _logs);
        Assert.AreEqual(3, MailManager.MailObjects().Count);
    }

    [Test]
    public void MailShowsAtAStationOneAtATime()
    {
        MailManager mail = Game.mailManager;
        mail.AddMail(new Mail(MailManager.PrefabMails()[0]));
        mail.SpawnMail(new MailRef("mail-escort"));
        // No mail dialog opens on the world map.
        Assert.IsFalse(NUDimmer.Activated());

        // The station scene's Station makes it a station.
        GameObject station = new GameObject("Station");
        station.AddComponent<Station>();
        // With a Station in the scene, one step of game time opens the first unshown mail.
        Game.timeLine.Update(1);
        NUMailDialog dialog = UIManager.instance.MailDialog;
        Assert.AreEqual(dialog, NUDimmer.Top());
        Assert.AreEqual("Mr. Cole", dialog.sender.text);
        Assert.AreEqual("Welcome to the railroad", dialog.subject.text);
        // A further step does not replace the mail that is open.
        Game.timeLine.Update(1);
        Assert.AreEqual("Welcome to the railroad", dialog.subject.text);

        dialog.OnCloseAction();
        Assert.IsTrue(mail.Mails()[0].shown);
        // Closing marks the mail shown, and the next step opens the following one.
        Game.timeLine.Update(1);
        Assert.AreEqual("Doc Holliday", dialog.sender.text);
        dialog.OnCloseAction();
        Assert.IsTrue(mail.Mails().All(m => m.shown));
        Object.Destroy(station);
    }

    [Test]
    public void MailIsSavedAndLoadedWithTheGame()
    {
        Game.mailManager.SpawnMail(new MailRef("mail-welcome"));
        Game.mailManager.Mails()[0].shown = true;
        Game.SaveGame(ESaveType.Quick);
        // A new game starts with no mail.
        Game.StartNewGame();
        Assert.AreEqual(0, Game.mailManager.Mails().Count);

        Game.LoadGame(SaveGameProvider.FindSlot(null, ESaveType.Quick));
        Mail loaded = Game.mailManager.Mails().Single();
        Assert.IsTrue(loaded.shown);
        Assert.AreEqual("mail-welcome", loaded.data.guid.strGuid);

        // The manager made for a game listens to its minutes; once destroyed it no longer does.
        MailManager.Destroy();
        Game.mailManager.AddMail(new Mail(MailManager.PrefabMails()[1]));
        Game.SceneType = ESceneType.Station;
        // The destroyed manager no longer gets the time updates, so nothing opens, even at a
        // station.
        Game.timeLine.Update(1);
        Assert.IsFalse(NUDimmer.Activated());
        // A new manager is put in place, loaded from init data and reset, so later tests get a
        // working one.
        Game.mailManager = MailManager.Instance();
        Assert.AreEqual(0, Game.mailManager.Mails().Count);
        Game.mailManager.Load(MailManager.GetInitData());
        Game.mailManager.Reset();
    }
}
