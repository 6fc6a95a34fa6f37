/*
 * Checks ItemHelper on a new game whose first person has a spawned character. It covers slot views
 * taken from a pool and returned to it, item and trade descriptions, weapon picks by level and
 * race, and consumables used through the inventory that holds them. The pool test follows a set
 * order of calls: Init before the first view, Retain to give a view back, and Fini to destroy what
 * the pool still holds.
 */
using System;
using System.Collections.Generic;
using NUnit.Framework;
using UnityEngine;
using Object = UnityEngine.Object;

[TestFixture]
public class ItemHelperTest : BaseTest
{
    private Person _person;

    [SetUp]
    public override void SetupTest()
    {
        base.SetupTest();
        Application.persistentDataPath = TestHelper.FreshFolder();
        Game.StartNewGame();
        _person = Game.personPool.PersonById(1);
        _person.SpawnCharacter(false);
    }

    [Test]
    public void SlotViewsComeFromThePool()
    {
        ItemHelper.Init();
        var parent = new GameObject("Slots").transform;
        parent.localScale = new Vector3(2, 2, 2);
        Item whiskey = Game.itemManager.CreateItem(10, 3);
        ItemUIController view = ItemHelper.CreateItemView(whiskey, parent, _person.inventory, true, false);
        Assert.AreEqual(parent, view.transform.parent);
        // The parent is scaled by 2, yet the view's local scale is one, so the view's scale is
        // reset once it is parented.
        Assert.AreEqual(Vector3.one, view.transform.localScale);
        Assert.AreEqual("Whiskey", view.itemName.text);
        Assert.AreEqual("3", view.count.text);
        Assert.IsTrue(view.priceTag.activeSelf);
        // With true passed for the price, the price tag shows the whiskey's price.
        Assert.AreEqual("$9", view.price.text);
        Assert.AreEqual(whiskey.id, view.GetItemID());
        Assert.AreSame(_person.inventory, view.Holder);

        ItemHelper.Retain(view);
        Assert.IsFalse(view.gameObject.activeSelf);
        Assert.AreEqual(ItemHelper.ItemsPoolHolder.transform, view.transform.parent);
        Item colt = Game.itemManager.CreateItem(1, 1);
        // The retained view is handed out again and refilled: a count of 1 shows as empty text,
        // and with false passed for the price the tag is hidden.
        Assert.AreSame(view, ItemHelper.CreateItemView(colt, parent, null, false, true));
        Assert.AreEqual("", view.count.text);
        Assert.IsFalse(view.priceTag.activeSelf);

        ItemHelper.Fini();
        // Unity's == null is true for a destroyed object, so this shows that Fini destroyed the
        // pooled view.
        Assert.IsTrue(view == null);
        ItemUIController unpooled = ItemHelper.CreateItemView(colt, parent, null, false, true);
        ItemHelper.Retain(unpooled);
        // Once the pool is finished, Retain destroys a view instead of keeping it.
        Assert.IsTrue(unpooled == null);
        Object.Destroy(parent.gameObject);
    }

    [Test]
    public void DescriptionsListTheItemsInfo()
    {
        Item winchester = Game.itemManager.CreateItem(3, 1);
        Assert.AreEqual(string.Join(Environment.NewLine, "Winchester", "", "Damage: 20", "Level: 2", "Price: $150.00"),
            ItemHelper.GetFullDescription(winchester));
        var info = new List<ItemInfo>
        {
            new ItemInfo("Accuracy", "70%", "60%"), new ItemInfo(string.Empty, "1", "2"), ItemInfo.EmptyLine, new ItemInfo("Weight", "3 lb")
        };
        // Each entry gives one line. The empty-named entry and EmptyLine both give blank lines,
        // which is why three line breaks sit between Accuracy and Weight.
        Assert.AreEqual("Accuracy = 70%/60%" + Environment.NewLine + Environment.NewLine + Environment.NewLine + "Weight = 3 lb",
            ItemHelper.ItemInfoToString(info, " = ", "/"));
        string deal = ItemHelper.GetFullDescription(new Transaction(winchester, 150));
        StringAssert.StartsWith("Winchester - <color=#FFCC33FF></color>" + Environment.NewLine, deal);
        StringAssert.EndsWith("Price - <color=#FFCC33FF>$150.00</color>" + Environment.NewLine, deal);
    }

    [Test]
    public void WeaponsArePickedForTheLevelAndRace()
    {
        _person.race = Person.ERace.Indian;
        Assert.AreEqual(4, ItemHelper.GeneratePrimaryWeapon(_person));
        Game.player.Load(new Player.Data { level = 0 });
        Assert.AreEqual(3, ItemHelper.GeneratePrimaryWeapon(_person.character, EGameLevelOffset.Plus1));
        // A random source that always returns 1 makes the pick repeatable.
        GameRandom.random = new DummyRandom(new[] { 1f }, 1);
        Assert.AreEqual(2, ItemHelper.GeneratePrimaryWeapon(_person.character));
        // This person gets -1 here, meaning no secondary weapon.
        Assert.AreEqual(-1, ItemHelper.GenerateSecondaryWeapon(_person));
        Game.player.Load(new Player.Data { level = 8 });
        Assert.AreEqual(EGameLevel.L10, ItemHelper.GetLevel(EGameLevelOffset.Plus3));
    }

    [Test]
    public void ConsumablesAreUsedThroughTheirHolder()
    {
        Character character = _person.character;
        character.Health = 50;
        Item whiskey = Game.itemManager.CreateItem(10, 1);
        Item colt = Game.itemManager.CreateItem(1, 1);
        character.Inventory.AddItem(whiskey);
        character.Inventory.AddItem(colt);

        Assert.IsFalse(ItemHelper.UseItem(colt));
        // Consuming fails until the whiskey is the inventory's current item.
        Assert.IsFalse(ItemHelper.ConsumeItem(character.Inventory, (IConsumable)whiskey));
        character.Inventory.SetCurrent(whiskey);
        Assert.IsTrue(ItemHelper.ConsumeItem(character.Inventory, (IConsumable)whiskey));
        // One whiskey raises health from 50 to 75, removes the whiskey so only the colt is left,
        // and clears the current item.
        Assert.AreEqual(75, character.Health);
        Assert.AreEqual(new[] { colt.id }, character.Inventory.Items.ToArray());
        Assert.IsNull(character.Inventory.Current);

        Item more = Game.itemManager.CreateItem(10, 1);
        character.Inventory.AddItem(more);
        // UseItem works without being given the holder, unlike ConsumeItem above; once used, the
        // same item can't be consumed again.
        Assert.IsTrue(ItemHelper.UseItem(more));
        Assert.AreEqual(Character.MaxHealth, character.Health);
        Assert.IsFalse(ItemHelper.ConsumeItem((IConsumable)more));
    }
}
