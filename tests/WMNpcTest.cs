/*
 * Tests world-map NPC areas and the NPCs they create. Each test starts a new game in a fresh
 * folder, with the game's random replaced by a DummyRandom that returns 0.5, so the choices made
 * are repeatable. Date loads the timeline at a given date, and Area asks the manager for an area
 * by asset name. Areas change only when the manager's Update runs, either called directly or
 * through a game frame.
 */
using System;
using System.Linq;
using NUnit.Framework;
using UnityEngine;
using UnityEngine.SceneManagement;

[TestFixture]
public class WMNpcTest : BaseTest
{
    private static readonly DateTime Start = GameTimeLine.startDate;
    private WMNpcManager _manager;

    /// <summary>
    /// The game's random gives 0.5 (and 0 as an int) the number of times asked.
    /// </summary>
    private static void Random(int times = 200)
    {
        GameRandom.random = new DummyRandom(Enumerable.Repeat(0.5f, times).ToArray(), 1);
    }

    private static void Date(DateTime date)
    {
        Game.timeLine.Load(new GameTimeLine.Data { date = date });
    }

    private WMNpcArea Area(string name)
    {
        return _manager.GetNpcArea(new WMNpcAreaAsset(name));
    }

    [SetUp]
    public override void SetupTest()
    {
        base.SetupTest();
        Application.persistentDataPath = TestHelper.FreshFolder();
        Random();
        // The random is replaced before the new game starts, so the choices made at the start use
        // the fixed values.
        Game.StartNewGame();
        _manager = Game.wmNpcManager;
    }

    [Test]
    public void AreaTakesItsNodeAndWakesWithANpcOfItsFaction()
    {
        WMNpcArea sierra = Area("Sierra");
        // With the fixed random, Sierra takes node 2 as its only node and Bandits as its faction,
        // and it sleeps until the start date.
        Assert.AreEqual(new[] { 2 }, sierra.selectedNodeList.ToArray());
        Assert.AreEqual(2, sierra.takedNodeId);
        Assert.AreEqual("Bandits", sierra.CurrentFraction.name);
        Assert.AreEqual(new[] { 0.2f, 0.8f }, sierra.aggressiveRateList.Select(p => p.rate).ToArray());
        Assert.IsTrue(sierra.IsSleep);
        Assert.AreEqual(Start, sierra.wakeUpDate);
        // Plains has a faction with no organisation.
        Assert.IsNull(Area("Plains").CurrentFraction.Org);

        // A game frame of one second: an hour of game time passes, and the areas update.
        TestHelper.Frame(1);
        Game.Instance.SendMessage("Update");
        Assert.AreEqual(Start.AddHours(1), Game.timeLine.Date);
        // Its wake date has passed, so Sierra turns Active with Gang. Gang finishes 10 days after
        // the current date and next updates 1 day after it. Node 2 gets Gang's town, "Bandit
        // camp", and is marked dirty.
        Assert.AreEqual("Active", sierra.StateToString());
        Assert.AreEqual("Gang", sierra.wmNpc.name);
        Assert.AreEqual(Start.AddHours(1).AddDays(10), sierra.wmNpc.finishDate);
        Assert.AreEqual(Start.AddHours(1).AddDays(1), sierra.wmNpc.updateDate);
        Assert.AreEqual("Bandit camp", Game.wmNodeManager.GetNode(2).NpcTown.name);
        Assert.IsTrue(Game.wmNodeManager.GetNode(2).IsDirty);
        Assert.IsTrue(sierra.wmNpc.IsOnRoad);
        SpanRef span = sierra.Span;
        Assert.AreEqual(new[] { 1, 2 }, new[] { span.First, span.Second });
        // GetCopy copies the node list, so adding node 7 to the copy leaves Sierra with one node.
        WMNpcArea copy = sierra.GetCopy();
        copy.selectedNodeList.Add(7);
        Assert.AreEqual(1, sierra.selectedNodeList.Count);

        // A DLC area and an area whose feature is off stay asleep.
        Assert.IsTrue(Area("Plains").IsSleep);
        // With the Rockies feature switched off, an update a day later leaves Rockies asleep.
        Game.featureManager.SetFeatureValue(new AreaWhatKey("Rockies"), false);
        Date(Start.AddDays(1));
        _manager.Update();
        Assert.IsTrue(Area("Rockies").IsSleep);
    }

    [Test]
    public void AreaSleepsWhenItsNpcsTimeIsOver()
    {
        // The first update wakes Sierra with Gang, and Gang's person 2 exists.
        _manager.Update();
        WMNpcArea sierra = Area("Sierra");
        WMNpc gang = sierra.wmNpc;
        Assert.IsTrue(Game.personPool.PersonExists(2));
        // The player is put at the station on node 2, where Gang's town is.
        Game.SceneType = ESceneType.Station;
        Game.wmNodeManager.GetSaveData().currentNodeId = 2;
        // 11 days 5 hours is past Gang's 10-day finish date.
        Date(Start.AddDays(11).AddHours(5));

        // The random values are refilled before this update's choices.
        Random();
        _manager.Update();
        Assert.IsTrue(sierra.IsSleep);
        // Base recharge 3 days, times the area's rate 2, to the next midnight.
        Assert.AreEqual(Start.AddDays(17), sierra.wakeUpDate);
        // From 11 days 5 hours to 17 days is 5.79 days, which shows as 5 whole days.
        Assert.AreEqual("Sleep 5 day(s)", sierra.StateToString());
        // The player was at Gang's town, so the area's sleep sends the scene back to WorldMap.
        // Node 2 loses its town, person 2 is deleted and Gang keeps no persons, but Gang stays in
        // the manager's list.
        Assert.AreEqual("WorldMap", SceneManager.GetActiveScene().name);
        Assert.IsNull(Game.wmNodeManager.GetNode(2).NpcTown);
        Assert.IsFalse(Game.personPool.PersonExists(2));
        Assert.AreEqual(0, gang.Persons.Count);
        Assert.Contains(gang, _manager.Npcs);

        // A non-reusable NPC leaves the manager when its area sleeps.
        Date(Start.AddDays(17));
        _manager.Update();
        Assert.AreEqual("Gang", sierra.wmNpc.name);
        _manager.DeleteNpc(new WMNpcAreaAsset("Sierra"), new WMNpcAsset { name = "Gang" }, false);
        Assert.IsTrue(sierra.IsSleep);
        Assert.IsFalse(_manager.Npcs.Contains(gang));
    }

    [Test]
    public void AggressionFollowsThePastRatesAndTheDifficulty()
    {
        WMNpcArea sierra = Area("Sierra");
        // The same kind of roll is compared against a rate that depends on the date. At the start,
        // 0.45 counts as aggressive. At a later date, 0.25 does not.
        GameRandom.random = new DummyRandom(new[] { 0.45f }, 1);
        sierra.UpdateAggressiveType();
        Assert.IsTrue(sierra.IsAggressive);

        Date(new DateTime(1870, 7, 1));
        GameRandom.random = new DummyRandom(new[] { 0.25f }, 1);
        sierra.UpdateAggressiveType();
        Assert.IsFalse(sierra.IsAggressive);

        // The settings raise the rate by half for the hardcore option.
        Game.player.Load(new Player.Data { difficultyFlags = EHardcoreOptions.NPCAggressionLevel });
        // With the hardcore aggression flag, the same 0.25 roll now counts as aggressive.
        GameRandom.random = new DummyRandom(new[] { 0.25f }, 1);
        sierra.UpdateAggressiveType();
        Assert.IsTrue(sierra.IsAggressive);
    }

    [Test]
    public void QuestNpcTakesTheAreaForItsDays()
    {
        WMNpcArea rockies = Area("Rockies");
        // CreateNpc is given 3 days, person 1, a tooltip and true. Gang finishes 3 days later and
        // is not updated by game level. Its persons are 1, followed by 2.
        var persons = new PersonRefFList { new PersonRef(1) };
        _manager.CreateNpc(new WMNpcAreaAsset("Rockies"), new WMNpcAsset { name = "Gang" }, 3, persons, "The gang", true);
        WMNpc gang = rockies.wmNpc;
        Assert.AreEqual(Start.AddDays(3), gang.finishDate);
        Assert.IsTrue(gang.DisableUpdateByGameLevel);
        Assert.AreEqual(new[] { 1, 2 }, gang.Persons.Select(p => p.personUID).ToArray());
        Assert.AreEqual("The gang", gang.toolTip);
        // Made and updated at its area's fight level offset: player level 0 + 1 is L2.
        StringAssert.EndsWith("_L2", gang.CurrentSceneObstacle.action);
        // An update a day later keeps the L2 scene. At the finish date, the area sleeps.
        Date(Start.AddDays(1));
        _manager.Update();
        StringAssert.EndsWith("_L2", gang.CurrentSceneObstacle.action);
        Date(Start.AddDays(3));
        _manager.Update();
        Assert.IsTrue(rockies.IsSleep);

        // Not strict: with no level 1 scene, the nearest (Raid_L2) is taken.
        _manager.CreateNpc(new WMNpcAreaAsset("Sierra"), new WMNpcAsset { name = "Raiders" }, 0, null, string.Empty, false);
        Assert.AreEqual("Scenes/Raid_L2", Area("Sierra").wmNpc.CurrentSceneObstacle.action);
    }

    [Test]
    public void NpcIsMadeFromItsContext()
    {
        // The new game has already made the Gang, Travellers and Patrol NPCs.
        WMNpc gang = _manager.Npcs.Single(n => n.name == "Gang");
        Assert.AreEqual("BanditCamp", gang.CurrentScene.station);
        Assert.AreEqual("Ambush_L1", gang.CurrentSceneObstacle.action);
        // When there is no chase scene, the action is an empty string.
        Assert.AreEqual("", gang.CurrentSceneChase.action);
        Assert.AreEqual(new[] { 0, 1, 3 }, gang._levelList.ToArray());
        Assert.AreEqual("Black_Bart gang leader", gang.toolTip);
        // Person 2 is placed at Gang's location.
        Assert.AreEqual(new[] { 2 }, Game.personPool.GetNpcLocation(gang.uid.strGuid).places.Select(p => p.personUID).ToArray());
        // Level 2 has none: one level lower is tried.
        Assert.AreEqual("Scenes/Raid_L2", gang.GetActionScene(2));
        Assert.AreEqual("Chase_L4", gang.GetActionScene(3, WMNpc.EActionSceneType.Chase));

        WMNpc travellers = _manager.Npcs.Single(n => n.name == "Travellers");
        Assert.IsTrue(Game.personPool.GetNpcLocation(travellers.uid.strGuid).places.Count == 0);
        // The first meeting leaves Travellers unfinished, and the second one finishes it.
        travellers.MakeMeeting();
        Assert.IsFalse(travellers.IsFinished);
        travellers.MakeMeeting();
        Assert.IsTrue(travellers.IsFinished);

        // With no person left, a boss of its faction's set is made.
        WMNpc patrol = _manager.Npcs.First(n => n.name == "Patrol");
        patrol.CreatePersonIfNeed();
        Person boss = Game.personPool.PersonById(patrol.Persons[0].personUID);
        Assert.AreEqual("Colonel Hayes", boss.name);
        Assert.AreEqual("U.S. Army", boss.org.name);
        // Destroying the Patrol also removes its boss from the person pool.
        patrol.Destroy();
        Assert.IsFalse(Game.personPool.PersonExists(boss.UID));

        // Due, or its scene two levels behind the player: the NPC updates.
        Date(Start.AddDays(1));
        // One day after the start, Gang is due. Update returns true and sets the next update one
        // day later, so an immediate second call returns false. Raising the player to level 2
        // makes Gang update again, moving it to Raid_L2, and then it is current.
        Assert.IsTrue(gang.Update());
        Assert.AreEqual(Start.AddDays(2), gang.updateDate);
        Assert.IsFalse(gang.Update());
        Game.player.Load(new Player.Data { level = 2 });
        Assert.IsTrue(gang.Update());
        Assert.AreEqual("Scenes/Raid_L2", gang.CurrentSceneObstacle.action);
        Assert.IsFalse(gang.Update());
    }

    [Test]
    public void ContextCopiesItsListsAndTownContext()
    {
        // Clone copies the persons list and the quota, so changing the clone leaves the original's
        // 1 person and count of 2 as they were. The TownContext getter returns a copy, so renaming
        // that copy's scene does not change the next read.
        var holder = Preloader.LoadGameObject("Database/WorldMap/NpcContexts").GetComponent<WMNpcContextListHolder>();
        WMNpcContext gang = holder.bandits[0];
        var clone = (WMNpcContext)gang.Clone();
        clone.persons.Add(new PersonRef(9));
        clone.personQuota.count = 9;
        Assert.AreEqual(1, gang.persons.Count);
        Assert.AreEqual(2, gang.personQuota.count);
        Assert.AreEqual(EAreaAggressiveType.Aggressive, gang.AggressiveType);
        WorldMapTownContext town = gang.TownContext;
        town.sceneAsset.name = "Changed";
        Assert.AreEqual("BanditCamp", gang.TownContext.sceneAsset.name);
    }
}
