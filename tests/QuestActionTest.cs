/*
 * Exercises QuestAction end to end. Each test builds actions of one type with typed values, calls
 * Action to apply them to the live game, and asserts the resulting state, the info-panel text, the
 * Text rendering and the logged messages. SetUp starts a new game on the world map in a fresh
 * persistent-data folder, clears the info panel and captures every log message into _logs.
 * TearDown unhooks that capture and hides dialogs. Act mirrors how a quest stores an action:
 * FormWariant lays out the value slots for the type, the test fills them by index, and ApplyValues
 * commits them. One test saves, starts a new game and loads, checking that action effects survive
 * the round trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using EType = QuestAction.EType;

[TestFixture]
public class QuestActionTest : BaseTest
{
    /// <summary>
    /// Every log message of the current test, in order. Assertions look for exact error texts here,
    /// and the town attitude check reads the last entry.
    /// </summary>
    private List<string> _logs;
    /// <summary>
    /// Kept in a field so TearDown removes the same delegate that SetUp added.
    /// </summary>
    private Application.LogCallback _capture;

    [SetUp]
    public override void SetupTest()
    {
        base.SetupTest();
        TestHelper.BehindLicenceCheck();
        // A new empty folder per test, so the quick save made in the load test is the only save in
        // it.
        Application.persistentDataPath = TestHelper.FreshFolder();
        Game.StartNewGame();
        Game.SceneType = ESceneType.WorldMap;
        // Cleared so Info holds only what the current test's actions write.
        UIManager.instance.InfoPanel.text.text = string.Empty;
        _logs = new List<string>();
        _capture = (text, stack, type) => _logs.Add(text);
        Application.logMessageReceived += _capture;
    }

    [TearDown]
    public override void FinalizeTest()
    {
        Application.logMessageReceived -= _capture;
        // Tests such as the share move and the game over open dialogs; hiding them here keeps them
        // from carrying over into the next test.
        UIManager.instance.HideDialogs();
        base.FinalizeTest();
    }

    /// <summary>
    /// An action of that type in its layout, filled by the test, as a quest holds it.
    /// </summary>
    private static QuestAction Act(EType type, Action<Wariant> fill = null, string text = "")
    {
        var action = new QuestAction { type = type, visible = true, text = text };
        // FormWariant creates the value slots for the type in a fixed order, so fill can address
        // them with ByIndex. For a type it doesn't support it throws NotSupportedException, as
        // MessagesAndTheEnd checks.
        QuestAction.FormWariant(action.walue, type);
        if (fill != null)
        {
            fill(action.walue);
        }
        // Applied after the fill, so the action carries the test's values. Without fill the
        // defaults stay, which the data-mistake test relies on.
        action.walue.ApplyValues();
        return action;
    }

    private static string Info
    {
        get { return UIManager.instance.InfoPanel.text.text; }
    }

    private static Person P(int uid)
    {
        return Game.personPool.PersonById(uid);
    }

    [Test]
    public void GoodsGoOnTheTrainAndThePlatform()
    {
        // ProvideGoods slots: 0 goods type, 1 amount. Giving 5 cotton shows 5 on the train panel
        // and nothing on the info panel; Text with highlighting wraps the amount in a colour tag.
        QuestAction provide = Act(EType.ProvideGoods, w => { w.ByIndex<VValueGoods>(0).value = EEconomyGoodsType.Cotton; w.ByIndex<VValueInt>(1).value = 5; });
        provide.Action();
        Assert.AreEqual(5, Game.player.Goods.Count);
        Assert.AreEqual("5", UIManager.instance.PanelTrainInfo.goods.text);
        Assert.AreEqual(string.Empty, Info);
        Assert.AreEqual("Obtained <color=#FFCC33FF>Cotton x 5</color>", provide.Text(null, true, true));

        // Removing 2 of the 5 leaves 3.
        QuestAction remove = Act(EType.RemoveGoods, w => { w.ByIndex<VValueGoods>(0).value = EEconomyGoodsType.Cotton; w.ByIndex<VValueInt>(1).value = 2; });
        remove.Action();
        Assert.AreEqual(3, Game.player.Goods.Count);
        Assert.AreEqual("Lost Cotton x 2", remove.Text(null));

        // PlaceGoods adds slot 2, the town. Placing 4 oil, then -3, leaves 1 on the platform read
        // back here.
        Act(EType.PlaceGoods, w => { w.ByIndex<VValueGoods>(0).value = EEconomyGoodsType.Oil; w.ByIndex<VValueInt>(1).value = 4; w.ByIndex<VValueTownRef>(2).value.townName = "Denver"; }).Action();
        Act(EType.PlaceGoods, w => { w.ByIndex<VValueGoods>(0).value = EEconomyGoodsType.Oil; w.ByIndex<VValueInt>(1).value = -3; w.ByIndex<VValueTownRef>(2).value.townName = "Denver"; }).Action();
        Assert.AreEqual(1, Game.itemManager.Platform(5).Count);
    }

    [Test]
    public void MoneyAndExperienceAreGiven()
    {
        Game.questManager.ActivateQuest("Shares");
        Quest quest = Game.questManager.QuestById("Shares");
        Game.timeLine.Load(new GameTimeLine.Data { date = GameTimeLine.startDate.AddDays(12) });
        // 100 - 2.5 a day for 12 days active is 70; 73.9 would be 70 too.
        QuestAction money = Act(EType.ProvideMoney, w => { w.ByIndex<VValueFloat>(0).value = 100; w.AddValue<VValueFloat>("delta").value = -2.5f; });
        // Text for the quest already shows the reduced amount.
        Assert.AreEqual("Received $70.00", money.Text(quest));
        money.Action(true, quest);
        Assert.AreEqual(70, Game.player.Money);
        Assert.AreEqual("Received <color=#FFCC33FF>$70.00</color>".Replace("<color=#FFCC33FF>", "").Replace("</color>", ""), Info.Replace("<color=#FFCC33FF>", "").Replace("</color>", ""));
        // Called with false and no quest, the full 100 is paid: 70 + 100 = 170.
        money.Action(false);
        Assert.AreEqual(170, Game.player.Money);

        // A negative amount turns into RemoveMoney holding the positive 40. 170 - 40 = 130, while
        // Text still prints the sign.
        QuestAction lose = QuestAction.MoneyAction(-40);
        Assert.AreEqual(EType.RemoveMoney, lose.type);
        Assert.AreEqual(40, lose.walue.ByIndex<VValueFloat>(0).value);
        lose.Action(true, quest);
        Assert.AreEqual(130, Game.player.Money);
        Assert.AreEqual("Lost -$40.00", lose.Text(quest));

        // Persons 1 and 4 both get characters, and 4 is hired; 90 experience is split between
        // them, 45 each.
        P(1).SpawnCharacter(false);
        P(4).Hire();
        P(4).SpawnCharacter(false);
        QuestAction.ExperienceAction(90).Action();
        Assert.AreEqual(45, P(1).experience);
        Assert.AreEqual(45, P(4).experience);
        Assert.AreEqual("Gained 90 experience", QuestAction.ExperienceAction(90).Text(null));
    }

    [Test]
    public void QuestItemsMoveBetweenChestAndInventories()
    {
        // ItemAction with a positive count gives quest items of type 60, which the texts call NPRC
        // share. The action is marked visible before running, and the info panel is then expected
        // to name the shares.
        QuestAction give = QuestAction.ItemAction(60, 5);
        give.visible = true;
        give.Action();
        Assert.AreEqual(5, Game.player.HeroChest.Items.Sum(id => Game.itemManager.ItemById(id).Count));
        Assert.AreEqual("Obtainted NPRC share x 5", give.Text(null));
        StringAssert.Contains("NPRC share x 5", Info);

        // Two of the stack go to Doc; a share move opens the shares dialog.
        QuestAction.MoveItemAction(1, 4, 60, 2).Action();
        // MoveItemAction(1, 4, 60, 2) splits the stack: 5 - 2 = 3 stay in the hero chest. Person 4
        // receives the 2 without a character being spawned, and the shares dialog comes up on top
        // showing 3.
        Assert.AreEqual(3, Game.itemManager.ItemById(Game.player.HeroChest.Items[0]).Count);
        Assert.AreEqual(2, P(4).inventory.Items.Sum(id => Game.itemManager.ItemById(id).Count));
        Assert.IsNull(P(4).character);
        Assert.AreEqual(UIManager.instance.SharesDialog, NUDimmer.Top());
        Assert.AreEqual("3", UIManager.instance.SharesDialog.heroShares.text);
        Assert.AreEqual("Lost NPRC share x 2", QuestAction.MoveItemAction(1, 4, 60, 2).Text(null));

        // A negative count switches the type to RemoveQuestItem. Removing 4 when only 3 are left
        // empties the chest, while Text shows the 4 that was asked for.
        QuestAction remove = QuestAction.ItemAction(60, -4);
        Assert.AreEqual(EType.RemoveQuestItem, remove.type);
        remove.Action();
        Assert.AreEqual(0, Game.player.HeroChest.Items.Sum(id => Game.itemManager.ItemById(id).Count));
        Assert.AreEqual("Lost NPRC share x 4", remove.Text(null));
    }

    /// <summary>
    /// A locomotive at half health into the town's repair line.
    /// </summary>
    private static void LocomotiveToRepairLine(string town = "Denver")
    {
        // ProvideCarriage slots: 0 item type, 1 count, 2 location, 3 town, 4 modifier. A health
        // rate of 0.5 gives the health of 500 asserted later.
        Act(EType.ProvideCarriage, w =>
        {
            w.ByIndex<VValueItemRef>(0).value = new QuestItemRef(200, 1);
            w.ByIndex<VValueInt>(1).value = 1;
            w.ByIndex<VValueCarriageLocation>(2).value = ECarriageLocation.Depot_Repair_Line;
            w.ByIndex<VValueTownRef>(3).value.townName = town;
            w.ByIndex<VValueCarriageModifier>(4).value.healthRate = 0.5f;
        }).Action();
    }

    [Test]
    public void CarriagesGoOnTheTrainOrIntoADepot()
    {
        // In a station scene, carriages of type 202 go onto the player's train as owned. A
        // locomotive is refused there with a logged error, leaving the count at 2.
        Game.SceneType = ESceneType.Station;
        Act(EType.ProvideCarriage, w => { w.ByIndex<VValueItemRef>(0).value = new QuestItemRef(202, 1); w.ByIndex<VValueInt>(1).value = 2; }).Action();
        Assert.AreEqual(2, Train.userTrain.Count);
        Assert.IsTrue(Train.userTrain.Carriages.All(c => c.IsOwnedByPlayer));
        Act(EType.ProvideCarriage, w => { w.ByIndex<VValueItemRef>(0).value = new QuestItemRef(200, 1); w.ByIndex<VValueInt>(1).value = 1; }).Action();
        Assert.AreEqual(2, Train.userTrain.Count);
        Assert.Contains("Can't add locomotive to user train by QuestAction!", _logs);

        // A locomotive into Denver's repair line brings its tender, kept as data there.
        LocomotiveToRepairLine();
        CarriageDataContainer depot = Game.wmNodeManager.GetTown("Denver").Depo.RepairLine.Single();
        // The repair line holds one container with the locomotive followed by item 201, stored as
        // carriage data rather than live carriages.
        Assert.AreEqual(new[] { 200, 201 }, depot.carriages.Select(c => c.itemTypeID).ToArray());
        Assert.AreEqual(500, depot.carriages[0].health);

        // Asking to remove 5 when the train has 2 empties it.
        Act(EType.RemoveCarriage, w => { w.ByIndex<VValueItemRef>(0).value = new QuestItemRef(202, 1); w.ByIndex<VValueInt>(1).value = 5; }).Action();
        Assert.AreEqual(0, Train.userTrain.Count);
    }

    [Test]
    public void PersonsJoinLeaveAndDie()
    {
        // Runs a person action whose only filled slot is a PersonRef at 0.
        Action<EType, int> run = (type, uid) => Act(type, w => w.ByIndex<VValuePersonRef>(0).value = new PersonRef(uid)).Action();
        // Joining goes hire, entrain, take control; leaving undoes them in reverse order.
        run(EType.HirePerson, 4);
        run(EType.EntrainPerson, 4);
        run(EType.TakePersonControl, 4);
        Assert.IsTrue(Game.personPool.data.team.Contains(4) && P(4).IsInTrain && P(4).IsPlayerControlled);
        run(EType.ReleasePersonControl, 4);
        run(EType.UntrainPerson, 4);
        run(EType.FirePerson, 4);
        Assert.IsFalse(Game.personPool.data.team.Contains(4) || P(4).IsInTrain || P(4).IsPlayerControlled);

        // PlacePersonInTown takes the uid inside its own value type at slot 0 and the town at slot
        // 1.
        Act(EType.PlacePersonInTown, w => { w.ByIndex<VValuePersonTownPlace>(0).value.personUID = 4; w.ByIndex<VValueTownRef>(1).value.townName = "Omaha"; }).Action();
        Assert.IsTrue(P(4).IsInTown("Omaha"));
        Act(EType.PutPersonToBuilding, w => { w.ByIndex<VValuePersonRef>(0).value = new PersonRef(4); w.ByIndex<VValueTownRef>(1).value.townName = "Omaha"; w.ByIndex<VValueBuilding>(2).value = ETownBuilding.Bank; }).Action();
        Assert.AreEqual(4, Game.wmNodeManager.GetTown("Omaha").BuildingData(ETownBuilding.Bank).person.personUID);
        Act(EType.ChangePersonDialog, w => { w.ByIndex<VValuePersonRef>(0).value = new PersonRef(4); w.ByIndex<VValueDialogRef>(1).value.uri = "Dialogs/Doc"; }).Action();
        Assert.AreEqual("Dialogs/Doc", P(4).dialog.Name);
        Act(EType.SetPersonGroupFlags, w => { w.ByIndex<VValuePersonRef>(0).value = new PersonRef(4); w.ByIndex<VValuePersonGroup>(1).value = Person.EGroup.Passenger; }).Action();

        // The first controlled passenger worth the price, on the train, is kidnapped.
        P(4).Entrain(false);
        P(4).IsPlayerControlled = true;
        // With a threshold of 500, person 4 stays. With 300 they are taken and removed from the
        // pool.
        Act(EType.KidnapValuedPassenger, w => w.ByIndex<VValueFloat>(0).value = 500).Action();
        Assert.IsTrue(Game.personPool.PersonExists(4));
        Act(EType.KidnapValuedPassenger, w => w.ByIndex<VValueFloat>(0).value = 300).Action();
        Assert.IsFalse(Game.personPool.PersonExists(4));

        run(EType.KillPerson, 2);
        Assert.AreEqual(Person.EStatus.Dead, P(2).status);
        // RemovePerson leaves the person in the pool; only DestroyPerson deletes them.
        run(EType.RemovePerson, 3);
        Assert.IsTrue(Game.personPool.PersonExists(3));
        run(EType.DestroyPerson, 3);
        Assert.IsFalse(Game.personPool.PersonExists(3));
    }

    [Test]
    public void AttitudesChangeAndSpread()
    {
        Organization army = Organization.Find("U.S. Army"), us = Organization.Find("U.S."), cs = Organization.Find("C.S.");
        float armyBefore = army.Attitude, usBefore = us.Attitude, csBefore = cs.Attitude;
        QuestAction change = QuestAction.AttitudeAction(new OrganizationRef { name = "U.S. Army" }, new PersonRef(1), 0.2f);
        // A change of 0.2 to the army also moves the U.S. by half of it, 0.1.
        change.Action();
        Assert.AreEqual(armyBefore + 0.2f, army.Attitude, 1e-5f);
        Assert.AreEqual(usBefore + 0.1f, us.Attitude, 1e-5f);
        // Text prefixes the person's name and shows the change as a percentage: 0.2 gives +20.
        // With uid -1 the name part is empty, leaving the leading colon.
        Assert.AreEqual("Walter: U.S. Army attitude changed by +20", change.Text(null));
        Assert.AreEqual(": U.S. Army attitude changed by +20", QuestAction.AttitudeAction(new OrganizationRef { name = "U.S. Army" }, new PersonRef(-1), 0.2f).Text(null));

        // Salt Lake City's neighbours within two routes: Sacramento and Denver, and the centre.
        Act(EType.ChangeTownAttitude, w =>
        {
            // Slots: 0 centre town, 1 route radius, 2 person, 3 change, 4 a flag.
            w.ByIndex<VValueTownRef>(0).value.townName = "Salt Lake City";
            w.ByIndex<VValueInt>(1).value = 2;
            w.ByIndex<VValuePersonRef>(2).value = new PersonRef(1);
            w.ByIndex<VValueFloat>(3).value = -0.1f;
            w.ByIndex<VValueBool>(4).value = true;
        }).Action();
        // The -0.1 cancels the earlier +0.1 to the U.S. and lowers the C.S. by 0.1. The change is
        // logged with the centre town's name.
        Assert.AreEqual(usBefore + 0.1f - 0.1f, us.Attitude, 1e-5f);
        Assert.AreEqual(csBefore - 0.1f, cs.Attitude, 1e-5f);
        StringAssert.Contains("Salt Lake City", _logs.Last());
    }

    [Test]
    public void QuestsAreDrivenByTheirActions()
    {
        Quest shares = Game.questManager.QuestById("Shares");
        var sharesRef = new QuestRef("Shares");
        // ShowQuest only shows the quest; activating it is a separate action.
        Act(EType.ShowQuest, w => w.ByIndex<VValueQuestRef>(0).value = sharesRef).Action();
        Assert.AreEqual(Quest.EState.Shown, shares.state);
        QuestAction.ActivateQuestAction(sharesRef).Action();
        Assert.IsTrue(shares.IsActive);
        // Failing the quest from an action run inside that same quest is refused as a loop: the
        // quest stays active and the loop is logged.
        QuestAction.FailQuestAction(sharesRef).Action(true, shares);
        Assert.IsTrue(shares.IsActive);
        Assert.Contains("Looped QuestAction in quest Shares", _logs);

        // Deadline slots: 0 quest, 1 phase index, 2 days. Index -1 addresses the quest's own
        // deadline, which reads 370 after adding 5.
        Action<EType, int, float> deadline = (type, phase, days) => Act(type, w =>
        {
            w.ByIndex<VValueQuestRef>(0).value = sharesRef;
            w.ByIndex<VValueInt>(1).value = phase;
            w.ByIndex<VValueFloat>(2).value = days;
        }).Action();
        deadline(EType.ChangeQDeadline, -1, 5);
        deadline(EType.SetQDeadline, 1, 7);
        // There is no phase 2, so the change is logged and skipped; phase 1 keeps the 7 set just
        // before.
        deadline(EType.ChangeQDeadline, 2, 1);
        Assert.AreEqual(370, shares.daysLeft);
        Assert.AreEqual(7, shares.phases[1].daysLeft);
        Assert.Contains("Invalid phase index 2 for quest Gather the shareholders", _logs);
        // Slot 2 is a step index in phase 0. Step 1 gets checked; step 2 is out of range, so it is
        // logged and ignored.
        Act(EType.CompleteQuestStep, w => { w.ByIndex<VValueQuestRef>(0).value = sharesRef; w.ByIndex<VValueInt>(2).value = 1; }).Action();
        Act(EType.CompleteQuestStep, w => { w.ByIndex<VValueQuestRef>(0).value = sharesRef; w.ByIndex<VValueInt>(2).value = 2; }).Action();
        Assert.IsTrue(shares.phases[0].steps[1].pointChecked);
        Assert.Contains("Invalid step index 2 for phase 0 in quest Gather the shareholders", _logs);
        // Completing the current phase, then failing phase 1 by index, leaves the two phases
        // Completed and Failed.
        Act(EType.CompleteQuestPhase, w => w.ByIndex<VValueQuestRef>(0).value = sharesRef).Action();
        Act(EType.FailQuestPhase, w => { w.ByIndex<VValueQuestRef>(0).value = sharesRef; w.ByIndex<VValueInt>(1).value = 1; }).Action();
        Assert.AreEqual(new[] { Quest.EState.Completed, Quest.EState.Failed }, shares.phases.Select(p => p.state).ToArray());
        QuestAction.CompleteQuestAction(sharesRef).Action();
        Assert.AreEqual(Quest.EState.Completed, shares.state);

        // A quest from a template, shown and activated, its {#town} filled.
        Act(EType.SpawnQuest, w =>
        {
            // Slot 0 names the template and slots 1 and 2 are the two flags. The new quest is the
            // last in the list, and its name must end with one of the towns.
            w.ByIndex<VValueQuestTemplateRef>(0).value.id = "Escort";
            w.ByIndex<VValueBool>(1).value = true;
            w.ByIndex<VValueBool>(2).value = true;
        }).Action();
        Quest escort = Game.questManager.Quests.Last();
        Assert.IsTrue(escort.IsActive);
        Assert.IsTrue(Game.wmNodeManager.TownList.Any(t => escort.name == "Escort a traveller to " + t.Name));

        // SetCounter 3, then ChangeCounter +2, gives 5. When Text renders, {@bandits} in the text
        // is replaced with that value.
        var counter = new QuestCounterRef { name = "bandits" };
        Act(EType.SetCounter, w => { w.ByIndex<VValueQuestCounterRef>(0).value = counter; w.ByIndex<VValueInt>(1).value = 3; }).Action();
        Act(EType.ChangeCounter, w => { w.ByIndex<VValueQuestCounterRef>(0).value = counter; w.ByIndex<VValueInt>(1).value = 2; }).Action();
        Assert.AreEqual(5, counter.Obj.counter);
        Assert.AreEqual("Bandits left: 5", Act(EType.None, null, "Bandits left: {@bandits}").Text(null));
    }

    [Test]
    public void WorldActionsChangeRoadsNpcsFeaturesAndEvents()
    {
        var span = new SpanRef { First = 2, Second = 3 };
        Act(EType.SetRoadUnlocked, w => { w.ByIndex<VValueSpanRef>(0).value = span; w.ByIndex<VValueBool>(1).value = false; }).Action();
        WayCellData road = Game.wmNodeManager.WaysData.Get(3, 2);
        // The span is given as 2 to 3 and read back with the ends swapped; unlocked set to false
        // reads as locked.
        Assert.IsTrue(road.locked);
        Act(EType.ChangeRoadDialog, w => { w.ByIndex<VValueSpanRef>(0).value = span; w.ByIndex<VValueDialogRef>(1).value.uri = "Dialogs/Toll"; }).Action();
        Act(EType.ChangeRoadPerson, w => { w.ByIndex<VValueSpanRef>(0).value = span; w.ByIndex<VValuePersonRef>(1).value = new PersonRef(3); }).Action();
        Assert.AreEqual("Dialogs/Toll", road.conversation.dialogData.Name);
        Assert.AreEqual(3, road.person.personUID);

        // ActivateWMNPC puts the named NPC into the named area; DeactivateWMNPC then sends the
        // area to sleep.
        Act(EType.ActivateWMNPC, w =>
        {
            w.ByIndex<VValueNpcRef>(0).value.name = "Raiders";
            w.ByIndex<VValueNpcAreaRef>(1).value.name = "Rockies";
            w.ByIndex<VValueFloat>(3).value = 2;
        }).Action();
        WMNpcArea rockies = Game.wmNpcManager.GetNpcArea(new WMNpcAreaAsset("Rockies"));
        Assert.AreEqual("Raiders", rockies.wmNpc.name);
        Act(EType.DeactivateWMNPC, w => { w.ByIndex<VValueNpcRef>(0).value.name = "Raiders"; w.ByIndex<VValueNpcAreaRef>(1).value.name = "Rockies"; }).Action();
        Assert.IsTrue(rockies.IsSleep);

        var feature = new FeatureRef { name = "Bridge" };
        Act(EType.EnableFeature, w => w.ByIndex<VValueFeatureRef>(0).value = feature).Action();
        Assert.IsTrue(Game.featureManager.FeatureValue(feature, false));
        Act(EType.DisableFeature, w => w.ByIndex<VValueFeatureRef>(0).value = feature).Action();
        Assert.IsFalse(Game.featureManager.FeatureValue(feature, true));
        QuestAction.FinishEventAction("Flood").Action();
        Assert.IsTrue(Game.historyEventManager.IsCompleted("Flood"));
        Act(EType.StartTutorial, w => w.ByIndex<VValueTutorialRef>(0).value.name = "Trading").Action();
        Assert.AreEqual("Trading", TutorialManager.Instance.Running.name);

        // Delayed actions and auctions run their actions when their day comes.
        Act(EType.DelayedActions, w => { w.ByIndex<VValueFloat>(0).value = 2; w.ByIndex<VValueActionList>(1).value.actions.Add(QuestAction.MoneyAction(10)); }).Action();
        // Three dated jobs: 10 paid after 2 days, an Omaha share auction of 3 days paying 100, and
        // a Denver company auction of 1 day.
        Act(EType.StartShareAuction, w =>
        {
            w.ByIndex<VValueTownRef>(0).value.townName = "Omaha";
            w.ByIndex<VValueFloat>(2).value = 3;
            w.ByIndex<VValueActions>(3).value.actions.Add(QuestAction.MoneyAction(100));
        }).Action();
        Act(EType.StartCompanyAuction, w => { w.ByIndex<VValueTownRef>(1).value.townName = "Denver"; w.ByIndex<VValueFloat>(3).value = 1; }).Action();
        Assert.AreEqual(2, Game.economyManager.auctionManager.auctions.Count);
        // Jumping the time line to day 2 and sending one Update pays the delayed 10 and ends one
        // auction. Money is exactly 10, so the share auction's 100 has not been paid.
        Game.timeLine.Load(new GameTimeLine.Data { date = GameTimeLine.startDate.AddDays(2) });
        Game.Instance.SendMessage("Update");
        Assert.AreEqual(10, Game.player.Money);
        Assert.AreEqual(1, Game.economyManager.auctionManager.auctions.Count);

        // Two saloons and a request to remove 3: both go and the count stops at 0, while Text
        // shows the requested 3.
        Game.economyManager.PlayerCompanies.AddRange(new[] { EStationCompanyType.Saloon, EStationCompanyType.Saloon });
        QuestAction remove = Act(EType.RemoveCompany, w => { w.ByIndex<VValueCompanyType>(0).value = EStationCompanyType.Saloon; w.ByIndex<VValueInt>(1).value = 3; });
        remove.Action();
        Assert.AreEqual(0, Game.economyManager.PlayerCompanies.Count);
        Assert.AreEqual("Lost Saloon x 3", remove.Text(null));
    }

    [Test]
    public void MessagesAndTheEnd()
    {
        // Only the end of the info text is compared, since the panel may hold text before the
        // message.
        Act(EType.Notify, w => w.ByIndex<VValueString>(0).value = "The bridge is out").Action();
        StringAssert.EndsWith("The bridge is out", Info);
        Act(EType.SendMail, w => w.ByIndex<VValueMailRef>(0).value = new MailRef("mail-welcome")).Action();
        Assert.AreEqual("Welcome to the railroad", Game.mailManager.Mails().Single().data.subject);

        int before;
        // The stat is read before and after, so IncreaseStat with default values must add exactly
        // 1 to it.
        SteamUserStats.GetStat("QUESTS_COMPLETED", out before);
        Act(EType.IncreaseStat).Action();
        Assert.AreEqual(before + 1, SteamUserStats.storedStats["QUESTS_COMPLETED"]);
        Act(EType.UnlockAchievement, w => w.ByIndex<VValueAchievement>(0).value = EAchievement.QUESTS_FIRST_QUEST).Action();
        Assert.IsTrue(SteamUserStats.storedAchievements.Contains("QUESTS_FIRST_QUEST"));

        // Program and None run without any effect being checked. AttractShareHolder throws
        // NotSupportedException both when run and when its slots are formed.
        Act(EType.Program).Action();
        new QuestAction { type = EType.None }.Action();
        Assert.Throws<NotSupportedException>(() => new QuestAction { type = EType.AttractShareHolder }.Action());
        Assert.Throws<NotSupportedException>(() => QuestAction.FormWariant(new Wariant(), EType.AttractShareHolder));
        // A negative amount becomes RemoveGoods holding the positive 3 in slot 1.
        QuestAction goods = QuestAction.GoodsAction(EEconomyGoodsType.Fur, -3);
        Assert.AreEqual(EType.RemoveGoods, goods.type);
        Assert.AreEqual(3, goods.walue.ByIndex<VValueInt>(1).value);

        // A defeat opens the game-over dialog on top of the dimmer with the defeat caption.
        // SoundOn is set to true before the test ends, so later tests run with sound on.
        Act(EType.GameOver, w => w.ByIndex<VValueGameOverType>(0).value = NUGameOverDialog.EType.Defeat).Action();
        Assert.AreEqual(UIManager.instance.GameOverDialog, NUDimmer.Top());
        Assert.AreEqual("Fail to get 51%", UIManager.instance.GameOverDialog.Caption);
        SoundManager.SoundOn = true;
    }

    [Test]
    public void ASavedGameIsLoadedWholeAndANewGameStartsAnew()
    {
        UIManager.instance.OnLeaveMainMenu();
        // Baseline count of saved items. Giving 3 letters and taking 1 adds one stack, and
        // removing that stack at the end brings the count back.
        int items = Game.itemManager.GetSaveData().items.Count;
        Action<EType, int> letters = (type, count) => Act(type, w => { w.ByIndex<VValueItemRef>(0).value = new QuestItemRef(50, 1); w.ByIndex<VValueInt>(1).value = count; }).Action();
        letters(EType.ProvideQuestItem, 3);
        letters(EType.RemoveQuestItem, 1);
        Assert.AreEqual(items + 1, Game.itemManager.GetSaveData().items.Count);
        Act(EType.ActivateWMNPC, w => { w.ByIndex<VValueNpcRef>(0).value.name = "Gang"; w.ByIndex<VValueNpcAreaRef>(1).value.name = "Sierra"; }).Action();
        QuestAction.AttitudeAction(new OrganizationRef { name = "U.S. Army" }, new PersonRef(1), 0.2f).Action();
        Act(EType.PutPersonToBuilding, w => { w.ByIndex<VValuePersonRef>(0).value = new PersonRef(4); w.ByIndex<VValueTownRef>(1).value.townName = "Omaha"; w.ByIndex<VValueBuilding>(2).value = ETownBuilding.Bank; }).Action();
        Act(EType.ProvideCarriage, w => { w.ByIndex<VValueItemRef>(0).value = new QuestItemRef(202, 1); w.ByIndex<VValueInt>(1).value = 1; }).Action();
        // One locomotive goes to Denver on the world map and one to Portland in a station scene;
        // both depots are checked after the load.
        LocomotiveToRepairLine();
        Game.SceneType = ESceneType.Station;
        LocomotiveToRepairLine("Portland");
        Game.SceneType = ESceneType.WorldMap;
        Game.questManager.ActivateQuest("Shares");
        Action tutorial = () => Act(EType.StartTutorial, w => w.ByIndex<VValueTutorialRef>(0).value.name = "Trading").Action();
        tutorial();
        NUEventPanel tasks = UIManager.instance.GetComponentInChildren<NUEventPanelMgr>().GetComponentsInChildren<NUEventPanel>(true)[0];
        // After a short time-line step, the task panel lists the active Shares quest as its one
        // entry.
        Game.timeLine.Update(0.05f);
        Assert.AreEqual(1, tasks.EntriesCount);
        Game.SaveGame(ESaveType.Quick);

        // The test compares army.attitude with Attitude: after a new game the two are equal, and
        // after the load Attitude is 0.2 above.
        Organization army = Organization.Find("U.S. Army");
        Game.StartNewGame();
        Game.timeLine.Update(0.05f);
        Assert.AreEqual(0, tasks.EntriesCount);
        Assert.AreEqual(army.attitude, army.Attitude);
        Assert.AreEqual(0, Train.userTrain.Count);
        // In the new game the tutorial starts again.
        tutorial();
        Assert.AreEqual("Trading", TutorialManager.Instance.Running.name);

        // Loading the quick save brings back the task entry, the letter, the NPC town at node 2,
        // the attitude, the banker, the train and both repair lines.
        Game.LoadGame(SaveGameProvider.FindSlot(null, ESaveType.Quick));
        Game.timeLine.Update(0.05f);
        Assert.AreEqual(1, tasks.EntriesCount);
        // 3 - 1 = 2 letters, kept as one item held by the hero chest.
        Item letter = Game.itemManager.ItemById(Game.player.HeroChest.Items.Single());
        Assert.AreSame(Game.player.HeroChest, letter.Holder);
        Assert.AreEqual(2, letter.Count);
        Assert.AreEqual("Bandit camp", Game.wmNodeManager.GetNode(2).NpcTown.name);
        Assert.AreEqual(army.attitude + 0.2f, army.Attitude, 1e-5f);
        Assert.AreEqual(4, Game.wmNodeManager.GetTown("Omaha").BuildingData(ETownBuilding.Bank).person.personUID);
        Assert.AreEqual(202, Train.userTrain.Carriages.Single().BaseTypeID);
        CarriageDataContainer depot = Game.wmNodeManager.GetTown("Denver").Depo.RepairLine.Single();
        Assert.AreEqual(new[] { 200, 201 }, depot.carriages.Select(c => c.itemTypeID).ToArray());
        Assert.AreEqual(500, depot.carriages[0].health);
        Assert.AreEqual(new[] { 200, 201 }, Game.wmNodeManager.GetTown("Portland").Depo.RepairLine.Single().carriages.Select(c => c.itemTypeID).ToArray());
        // Already started before the save, the tutorial doesn't start again after the load.
        tutorial();
        Assert.IsNull(TutorialManager.Instance.Running);
        Act(EType.MoveQuestItem, w =>
        {
            w.ByIndex<VValueItemRef>(0).value = new QuestItemRef(50, 1);
            w.ByIndex<VValueInt>(1).value = 2;
            w.ByIndex<VValuePersonRef>(2).value = new PersonRef(1);
            w.ByIndex<VValuePersonRef>(3).value = new PersonRef(4);
        }).Action();
        Assert.AreSame(letter, Game.itemManager.ItemById(P(4).inventory.Items.Single()));
        // Removing the letter from person 4 returns the saved item count to the baseline.
        P(4).inventory.RemoveItem(letter, -1, false);
        Assert.AreEqual(items, Game.itemManager.GetSaveData().items.Count);
        UIManager.instance.OnEnterMainMenu();
    }

    [Test]
    public void MistakesInTheDataAreLoggedAndSkipped()
    {
        // Test libraries: MissingPointLibrary still yields one point, and an unknown path yields
        // none.
        const string library = "Database/System/TacticalPoints/Library/UnitTest/";
        Assert.AreEqual(1, new TacticalPointsLibrary(library + "MissingPointLibrary").Count);
        Assert.AreEqual(0, new TacticalPointsLibrary(library + "None").Count);
        // No NPC town is created from an unknown station asset.
        Game.wmNodeManager.CreateNpcTown(2, new WMNpcContext { stationNpcAsset = new StationNpcAsset { uri = "Stations/None" } });
        Assert.IsNull(Game.wmNodeManager.GetNode(2).NpcTown);
        Assert.AreEqual(0, Game.personPool.GetPersonsByQuota(new PersonQuota { sets = { "Nobody" }, count = 1 }).Count);
        // Each of these types runs with its default, empty values and must not throw. The NPC
        // action logs its failure with empty names.
        foreach (EType type in new[] { EType.EnableFeature, EType.DisableFeature, EType.ChangeCounter, EType.SetCounter, EType.ActivateWMNPC, EType.DeactivateWMNPC })
        {
            Act(type).Action();
        }
        Assert.Contains("Can't create NPC  in area ", _logs);
        // Unfilled mail and counter references render as null.
        Assert.IsNull(Act(EType.SendMail).walue.ByIndex<VValueMailRef>(0).ToString(false));
        Assert.IsNull(Act(EType.SetCounter).walue.ByIndex<VValueQuestCounterRef>(0).ToString(false));
    }
}
