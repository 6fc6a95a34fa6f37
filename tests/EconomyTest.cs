/*
 * Checks the economy dialog against a new game whose world-map state is rebuilt before each test:
 * the player stands at town node 2, nodes 2 and 5 are visited at the start date with copies of
 * their towns' goods, and node 5 is subscribed. The first test reads the table's rows by child
 * name and checks names, distances, icons, prices, stock and row colours. The second drives the
 * header and buy/sell buttons and checks the sort order and that it survives a refresh. The third
 * queries the economy settings context by goods, station, payment and economy type.
 * Options.UnitsSystem and NUEconomy.ShowPriceBuyInTown are static, so each test sets or restores
 * them.
 */
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using UnityEngine;
using UnityEngine.UI;

[TestFixture]
public class EconomyTest
{
    /// <summary>
    /// Taken from UIManager.instance.Economy in the setup and hidden again after each test.
    /// </summary>
    private NUEconomy _dialog;

    /// <summary>
    /// Row i is the child named "lineItem (i)"; a missing row gives null, and RowText then throws
    /// on it.
    /// </summary>
    private Transform Row(int i)
    {
        return _dialog.scrollPanelGO.transform.Find("lineItem (" + i + ")");
    }

    private string RowText(int i, string path)
    {
        return Row(i).Find(path).GetComponent<Text>().text;
    }

    private string[] Towns()
    {
        // The table holds five towns, so this lists all of them in their current order.
        return Enumerable.Range(0, 5).Select(i => RowText(i, "panelTown/txtTown")).ToArray();
    }

    [SetUp]
    public void StartInSacramento()
    {
        // The game's save folder is pointed at a new empty folder before the new game is made.
        Application.persistentDataPath = TestHelper.FreshFolder();
        Options.UnitsSystem = EUnitsSystem.Imperial;
        Game.StartNewGame();
        // The start data is edited and loaded into a new WMNodeManager, which replaces the one
        // that StartNewGame made.
        WMNodeManager.Data nodes = WMNodeManager.GetInitData();
        nodes.currentNodeId = nodes.lastVisitedTownId = 2;
        foreach (int node in new[] { 2, 5 })
        {
            // Each visit gets the goods of the town whose ParentId is that node.
            nodes.visitedTowns.Add(new WMNodeManager.VisitedTown { nodeId = node, date = GameTimeLine.startDate, goods = WorldMap.Towns.Find(t => t.ParentId == node).Economy.GetCopy().goods });
        }
        nodes.subscriptions.Add(5);
        Game.wmNodeManager = new WMNodeManager();
        Game.wmNodeManager.Load(nodes);
        _dialog = UIManager.instance.Economy;
    }

    [TearDown]
    public void Close()
    {
        // Hiding the dialog lets the next test's Show start from a closed dialog.
        _dialog.Show(false);
    }

    [Test]
    public void TableShowsEveryTownFromTheLastVisitedOne()
    {
        _dialog.Show();
        _dialog.SortByDistance();
        Assert.AreEqual(new[] { "Sacramento", "Portland", "Salt Lake City", "Denver", "Omaha" }, Towns());
        // The current town shows no distance; the others are in miles while the units are
        // Imperial.
        Assert.AreEqual(new[] { "", "120", "350", "600", "1050" }, Enumerable.Range(0, 5).Select(i => RowText(i, "imgDistance/txtDistance")).ToArray());
        // Walter's marker is moved under the current town's distance text.
        Assert.AreEqual(Row(0).Find("imgDistance/txtDistance"), _dialog.imgWalter.transform.parent);
        Assert.IsTrue(_dialog.imgWalter.gameObject.activeSelf);
        Assert.AreEqual("icon_us", Row(0).Find("panelTown/Image").GetComponent<Image>().sprite.name);
        Assert.AreEqual("icon_cs", Row(3).Find("panelTown/Image").GetComponent<Image>().sprite.name);

        // Portland shows its prices of the last visit under a clock; Denver is subscribed.
        Transform clock = Row(1).Find("panelTown/imgClock");
        Assert.IsTrue(clock.gameObject.activeSelf);
        StringAssert.StartsWith("Prices of 1870-04-01.", clock.GetComponent<NUToolTip>().text);
        Assert.IsFalse(Row(0).Find("panelTown/imgClock").gameObject.activeSelf);
        Assert.IsFalse(Row(3).Find("panelTown/imgClock").gameObject.activeSelf);

        // Sacramento's cotton: $9 (8.8 rounded), none in stock; coal (kind 8) has no column.
        Transform cotton = Row(0).Find("panelGoods/goodsItemGrid/goodsItem (0)");
        Assert.AreEqual("9", cotton.Find("txtQuantity/txtPrice").GetComponent<Text>().text);
        // A stock of zero is shown in grey.
        Assert.AreEqual("0".SetColor(Color.grey), cotton.Find("txtQuantity").GetComponent<Text>().text);
        // The trend icon stays hidden until trading clues are on, as the second test shows.
        Assert.IsFalse(cotton.Find("imgTrandSmall").gameObject.activeSelf);
        Assert.IsTrue(Row(0).Find("panelGoods/goodsItemGrid/goodsItem (10)/imgContraband").gameObject.activeSelf);
        // Salt Lake City was never visited, so it shows a caption and hides its goods grid.
        Assert.AreEqual("City wasn't visited yet.", RowText(2, "panelGoods/captionImg/Text"));
        Assert.IsFalse(Row(2).Find("panelGoods/goodsItemGrid").gameObject.activeSelf);
        // The current town's row has the all-zero colour, and Portland's row has an alpha of
        // 50/255, about 0.196.
        Assert.AreEqual(default(Color), Row(0).GetComponent<Image>().color);
        Assert.AreEqual(50 / 255f, Row(1).GetComponent<Image>().color.a, 1e-5f);

        Options.UnitsSystem = EUnitsSystem.Metric;
        UIManager.instance.UpdateEventPanel();
        // Switching to Metric and refreshing turns Portland's 120 miles into 193 km (120 × 1.609 ≈
        // 193.1, rounded).
        Assert.AreEqual("193", RowText(1, "imgDistance/txtDistance"));
    }

    [Test]
    public void ButtonsSwitchPricesAndSort()
    {
        _dialog.Show();
        // Buy prices are the default, so the buy button is the one that is not interactable.
        Assert.IsTrue(NUEconomy.ShowPriceBuyInTown);
        Assert.IsFalse(_dialog.btnPriceBuy.interactable);
        _dialog.SortByTownName();
        Assert.AreEqual(new[] { "Denver", "Omaha", "Portland", "Sacramento", "Salt Lake City" }, Towns());

        // Food column, buying: visited towns cheapest first (Denver 4.5, Sacramento 5.9, Portland
        // 3.8 seen at start), then the unvisited ones.
        _dialog.headerGoodsGO.transform.Find("goodsHeader (1)/Panel/buttonSortLeft").GetComponent<Button>().onClick.Invoke();
        // Portland's food price is the one recorded at its visit, not its current one.
        Assert.AreEqual(new[] { "Portland", "Denver", "Sacramento" }, Towns().Take(3).ToArray());
        Assert.IsTrue(_dialog._selectColumn[3].activeSelf);
        _dialog.btnPriceSell.onClick.Invoke();
        Assert.IsFalse(NUEconomy.ShowPriceBuyInTown);
        // Under sell prices the same three towns come in the reverse order.
        Assert.AreEqual(new[] { "Sacramento", "Denver", "Portland" }, Towns().Take(3).ToArray());
        // Row 1 is now Denver, whose food sells at 3.
        Assert.AreEqual("3", RowText(1, "panelGoods/goodsItemGrid/goodsItem (1)/txtQuantity/txtPrice"));

        // The last sort is kept when the table refreshes, and the trends show with trading clues.
        Game.economyManager.Load(new EconomyManager.Data { tradingClues = true });
        // Setting the language refreshes the table, which must keep the food sort by sell price.
        LocalizationHelper.SetLanguage(ELLanguage.English);
        Assert.AreEqual(new[] { "Sacramento", "Denver", "Portland" }, Towns().Take(3).ToArray());
        Assert.AreEqual("icon_goods_trend_down", Row(1).Find("panelGoods/goodsItemGrid/goodsItem (1)/imgTrandSmall").GetComponent<Image>().sprite.name);
        // Buy prices are switched back because ShowPriceBuyInTown is static and the earlier assert
        // expects it on when the dialog opens.
        _dialog.btnPriceBuy.onClick.Invoke();
    }

    [Test]
    public void EconomySettingsAnswerByTypeAndDifficulty()
    {
        SpecialModifiersEconomyContext context = SpecialModifiersEconomy.Context;
        EconomyItemContext cotton = context.GetEconomyItemContext(EEconomyGoodsType.Cotton);
        Assert.AreEqual("Cotton", cotton.name);
        // A second lookup for the same goods gives the same object.
        Assert.AreSame(cotton, context.GetEconomyItemContext(EEconomyGoodsType.Cotton));
        var logs = new List<string>();
        // Log messages are collected only while the two lookups run, and the handler is removed
        // before the list is checked.
        Application.LogCallback capture = (text, stack, type) => logs.Add(text);
        Application.logMessageReceived += capture;
        Assert.IsNull(context.GetEconomyItemContext(EEconomyGoodsType.Coal));
        // The NPC station lookup still returns an object, although it logs that none was found.
        Assert.IsNotNull(context.GetStationCompanyCustomize(EStationType.NPCStation));
        Application.logMessageReceived -= capture;
        Assert.AreEqual(new[] { "Item for Coal in item map is not set!", "Can't find StationCompanyCustomize for NPCStation" }, logs);

        // The limits below are those for difficulty 1.
        Game.player.Load(new Player.Data { difficulty = 1 });
        Assert.AreEqual(160, context.GetMaxGoodsQuantityByStationType(EStationType.WashingtonStation));
        Assert.AreEqual(50, context.GetMaxCoalQuantityByStationType(EStationType.WashingtonStation));
        Assert.AreEqual(4, context.GetStationCompanyCustomize(EStationType.BigStation).maxCompanyCount);
        Assert.AreEqual("Quests", context.GetPaymentContext(EPayment.QuestOther).name);
        Assert.IsNull(context.GetPaymentContext(EPayment.Salary));
        Assert.AreEqual(1.2f, context.GetSubscribePriceRateByStationType(EStationType.MediumStation));
        // The steel worth rate with argument 3 is expected to be 0.43, within 1e-5.
        Assert.AreEqual(0.43f, context.GetGoodsWorthRate(EEconomyGoodsType.Steel, 3), 1e-5f);
        Assert.AreSame(context.Large_3, context.GetEconomyType(EEconomyType.Large_3));
    }
}
