/*
 * Checks two world-map panels on a new game made in a fresh save folder: the dialog of person
 * cards and the manager of the quest and event panels. The setup runs BaseTest's setup first, so
 * the game's random is saved before the game is made. The teardown hides dialogs and resumes time,
 * which the panel test stops, before the base puts the random back. The panel test follows the
 * flow in which the event panels are marked for a rebuild and rebuilt, either on the next tick of
 * running time or at once while time is stopped.
 */
using System.Linq;
using NUnit.Framework;
using UnityEngine;
using UnityEngine.UI;

[TestFixture]
public class EventPanelsTest : BaseTest
{
    [SetUp]
    public override void SetupTest()
    {
        // IsInitGame is not set, so the base only saves the random and does not call Game.Create.
        base.SetupTest();
        Application.persistentDataPath = TestHelper.FreshFolder();
        Game.StartNewGame();
        Game.SceneType = ESceneType.WorldMap;
    }

    [TearDown]
    public override void FinalizeTest()
    {
        UIManager.instance.HideDialogs();
        Game.ResumeTime();
        base.FinalizeTest();
    }

    [Test]
    public void PersonCardsShowEachPerson()
    {
        // Passing true finds the dialog even while it is inactive.
        var dialog = UIManager.instance.NURoot.GetComponentInChildren<NUDisplayPersonDialog>(true);
        Person bart = Game.personPool.PersonById(2), doc = Game.personPool.PersonById(4);
        // A dead person's name is expected in grey.
        bart.status = Person.EStatus.Dead;
        // The second Show must replace the cards of the first.
        dialog.Show(new[] { doc }, "Crew");
        dialog.Show(new[] { bart, doc }, "Prisoners", "Taken at Sierra", true);
        Assert.AreEqual("Prisoners", dialog.Caption);
        Assert.AreEqual("Taken at Sierra", dialog.title.text);
        Assert.IsTrue(dialog.title.gameObject.activeSelf);
        // Cards are reused, so only the active children count; cards left over from an earlier
        // Show stay inactive.
        Transform[] cards = dialog.crewItems.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToArray();
        Assert.AreEqual(2, cards.Length);
        Text name = cards[0].Find("Name").GetComponent<Text>();
        Assert.AreEqual("Black Bart", name.text);
        Assert.AreEqual(Color.grey, name.color);
        Assert.AreEqual("Doc", cards[1].Find("Name").GetComponent<Text>().text);
        Assert.AreEqual("icon_bandits", cards[0].Find("Icon").GetComponent<Image>().sprite.name);
        // Shown with the subtitle and the final true, a card's icon has its imgGrates child
        // active; the plain Show later hides it.
        Assert.IsTrue(cards[0].Find("Icon/imgGrates").gameObject.activeSelf);
        NUToolTip toolTip = cards[1].GetComponent<NUToolTip>();
        Assert.IsTrue(toolTip.isLocalized);
        // The tooltip gives the full name, the group and the level on separate lines.
        Assert.AreEqual("Doc Holliday\nCivilians\nLevel 1", toolTip.text);

        doc.name = " Doc_Holliday";
        dialog.Show(new[] { doc }, "Crew");
        Transform card = dialog.crewItems.transform.Cast<Transform>().Single(t => t.gameObject.activeSelf);
        // The underscore in the name becomes a space, and the leading space is kept.
        Assert.AreEqual(" Doc Holliday", card.Find("Name").GetComponent<Text>().text);
        Assert.IsFalse(card.Find("Icon/imgGrates").gameObject.activeSelf);
        dialog.OnCloseAction();
        // Closing the dialog deactivates every card.
        Assert.AreEqual(0, dialog.crewItems.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
    }

    [Test]
    public void PanelsListTasksAndEventsAndBlink()
    {
        // Made and destroyed with no time line, as in the menu.
        GameTimeLine timeLine = Game.timeLine;
        Game.timeLine = null;
        Object.Destroy(new GameObject("Panels").AddComponent<NUEventPanelMgr>().gameObject);
        Game.timeLine = timeLine;

        Options.QuestPanelShown = true;
        UIManager.instance.OnLeaveMainMenu();
        var mgr = UIManager.instance.GetComponentInChildren<NUEventPanelMgr>();
        // Start is run by hand so the toggles and panels are set before the asserts.
        mgr.SendMessage("Start");
        // Panel 0 lists quests and panel 1 lists events, as the asserts below show.
        NUEventPanel[] panels = mgr.GetComponentsInChildren<NUEventPanel>(true);
        Assert.IsTrue(mgr.QuestsToggleButton.isOn && !mgr.EventsToggleButton.isOn);
        Assert.IsTrue(panels[0].gameObject.activeSelf && !panels[1].gameObject.activeSelf);
        Assert.AreEqual("No Events", panels[1].noContentMessage.text);

        // An event only marks a rebuild; the next tick of running time makes it.
        Game.questManager.ActivateQuest("Shares");
        UIManager.instance.UpdateEventPanel();
        Assert.AreEqual(0, panels[0].EntriesCount);
        TestHelper.Frame(0.05f);
        // The frame tick and the time line update make the marked rebuild happen.
        Game.timeLine.Update(0.05f);
        Assert.AreEqual(1, panels[0].EntriesCount);
        Assert.IsFalse(panels[0].noContentMessage.gameObject.activeSelf);
        Text entry = panels[0].GetComponentsInChildren<Text>().Last();
        Assert.AreEqual("Gather the shareholders 365 d", entry.text);

        // While time is stopped the rebuild is made at once; an event due within a day blinks
        // on the closed panel's button.
        Game.StopTime();
        // The event is due in half a day, within the one-day limit that makes it blink.
        Game.geventManager.CreateEvent(new ActionSet(), 0.5f);
        UIManager.instance.UpdateEventPanel();
        Assert.AreEqual(1, panels[1].EntriesCount);
        Assert.AreEqual(1, panels[1].BlinkingCount);
        Assert.IsTrue(mgr.eventsButtonHilight.enabled);
        mgr.EventsToggleButton.isOn = true;
        // Opening the events panel turns off the button highlight and sets
        // Options.EventPanelShown.
        Assert.IsFalse(mgr.eventsButtonHilight.enabled);
        Assert.IsTrue(Options.EventPanelShown);
        Assert.IsTrue(panels[1].gameObject.activeSelf);

        // The quest's end is fixed by its activation: 20 hours later it has 364 d 4 h left.
        Game.timeLine.Load(new GameTimeLine.Data { date = GameTimeLine.startDate.AddHours(20) });
        // Time is still stopped here, so the refresh at once shows the new time left.
        UIManager.instance.UpdateEventPanel(true);
        Assert.AreEqual(1, panels[0].EntriesCount);
        Assert.AreEqual("Gather the shareholders 364 d 4 h", panels[0].GetComponentsInChildren<Text>().Last().text);

        // An event added while the panels are hidden is listed when they are shown.
        mgr.Show(false);
        Assert.IsFalse(mgr.gameObject.activeSelf);
        Game.geventManager.CreateEvent(new ActionSet(), 2);
        UIManager.instance.UpdateEventPanel();
        mgr.Show();
        // The panel lists both the half-day event and the new one.
        Assert.AreEqual(2, panels[1].EntriesCount);

        // An event that ends with no action of its own leaves the panel.
        Game.geventManager.Update();
        // The update ends one of the two events, and the count drops to 1.
        Assert.AreEqual(1, panels[1].EntriesCount);
        // This undoes the OnLeaveMainMenu call made earlier.
        UIManager.instance.OnEnterMainMenu();
    }
}
