/*
 * Tests Wariant, a list of named, typed VValues stored alongside their JSON strings in values.
 * Changes to the typed values reach the strings only through ApplyValues, while copies and loaded
 * instances parse the strings back into values. The tests also cover absorbing another Wariant's
 * values by name, filling text templates by value type, and bracketed keys that create town, span
 * and person refs.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NUnit.Framework;
using UnityEngine;

[TestFixture]
public class WariantTest : BaseTest
{
    [SetUp]
    public override void SetupTest()
    {
        base.SetupTest();
        Application.persistentDataPath = TestHelper.FreshFolder();
        Game.StartNewGame();
    }

    [Test]
    public void ValuesAndTheirJsonStayInStep()
    {
        var w = new Wariant("args");
        w.FormValues(new[] { VValue.EType.Int, VValue.EType.String, VValue.EType.Float }, new[] { "count", "town", "money" });
        w.ByIndex<VValueInt>(0).value = 3;
        w.ApplyValues();
        // After ApplyValues, values[0] holds the int's JSON with 3.
        StringAssert.Contains("\"value\":3", w.values[0]);
        Assert.AreEqual(2, w.IndexOf("money"));
        // ByName and ByType return the same instances as ByIndex. A typed ByIndex returns null for
        // the wrong type, and an index of 5 with only three values returns null.
        Assert.AreSame(w.ByIndex(1), w.ByName("town"));
        Assert.AreSame(w.ByIndex(2), w.ByType(VValue.EType.Float));
        Assert.IsNull(w.ByIndex<VValueInt>(1));
        Assert.IsNull(w.ByIndex(5));

        // Value<T> with a new name adds that value, taking the count from 3 to 4. With false,
        // nothing is added and null is returned.
        w.Value<VValueBool>("flag").value = true;
        Assert.AreEqual(4, w.Count);
        Assert.IsNull(w.Value<VValueBool>("other", false));
        // AddValue with false replaces the existing "count" with 7. The default call keeps the
        // existing value, so 8 is dropped.
        w.AddValue(new VValueInt { name = "count", value = 7 }, false);
        Assert.AreEqual(7, w.ByIndex<VValueInt>(0).value);
        w.AddValue(new VValueInt { name = "count", value = 8 });
        Assert.AreEqual(7, w.ByIndex<VValueInt>(0).value);
        // ReplaceValue swaps index 1, the string "town", for a goods value named "goods".
        w.ReplaceValue<VValueGoods>(1, "goods").value = EEconomyGoodsType.Fur;
        w.ApplyValues();
        // Removing index 3, "flag", brings the count from 4 back to 3.
        w.RemoveValue(3);
        Assert.AreEqual(3, w.Count);

        // A copy parses its own values; Equals compares the saved strings.
        var copy = new Wariant(w);
        Assert.IsTrue(copy.Equals(w));
        // The copy holds its own value instances. Changing and applying one of them makes the
        // saved strings, and so Equals, differ.
        Assert.AreNotSame(w.ByIndex(0), copy.ByIndex(0));
        copy.ByIndex<VValueInt>(0).value = 1;
        copy.ApplyValues();
        Assert.IsFalse(copy.Equals(w));
        Assert.IsTrue(((Wariant)w.Clone()).Equals(w));
        // The Fur goods value survives the trip through the strings.
        Assert.AreEqual(EEconomyGoodsType.Fur, new Wariant(w).ByIndex<VValueGoods>(1).value);
    }

    [Test]
    public void EveryTypeRoundTripsThroughJson()
    {
        // Each type is created, serialised and parsed back with the same type, name and JSON.
        foreach (VValue.EType type in Enum.GetValues(typeof(VValue.EType)))
        {
            VValue value = VValue.Create(type, "v" + type);
            VValue back = VValue.Create(JObject.Parse(value.Serialize().ToString()));
            Assert.AreEqual(type, back.type);
            Assert.AreEqual("v" + type, back.name);
            Assert.AreEqual(value.Serialize().ToString(), back.Serialize().ToString());
        }
        var person = VValue.Create<VValuePersonRef>("p");
        person.value = new PersonRef(4);
        Assert.AreEqual("Doc Holliday", person.ToString());
        // Setting personName to "Black_Bart" prints as "Black Bart".
        person.value.personName = "Black_Bart";
        Assert.AreEqual("Black Bart", person.ToString());
        var money = VValue.Create<VValueFloat>("m");
        money.value = 2.5f;
        Assert.AreEqual("2.5", money.ToString());
        Assert.AreEqual("Yes", new VValueBool { value = true }.ToString());
        Assert.AreEqual("Fur", new VValueGoods { value = EEconomyGoodsType.Fur }.ToString());
        Assert.AreEqual("Health 50%", new VValueCarriageModifier { value = new CarriageModifiersContext { healthRate = 0.5f } }.ToString());
        // ToString is not implemented for the date-time value and throws.
        Assert.Throws<NotImplementedException>(() => new VValueDateTime().ToString());
    }

    [Test]
    public void AbsorbingCopiesMatchingValuesAndConverts()
    {
        var mine = new Wariant();
        mine.FormValues(new[] { VValue.EType.Int, VValue.EType.Float, VValue.EType.String, VValue.EType.WariantFList }, new[] { "a", "b", "c", "nested" });
        var inner = new Wariant();
        inner.FormValues(new[] { VValue.EType.String }, new[] { "c" });
        mine.ByIndex<VValueWariantFList>(3).value.Add(inner);
        mine.ApplyValues();
        var other = new Wariant();
        other.FormValues(new[] { VValue.EType.Float, VValue.EType.Int, VValue.EType.String, VValue.EType.Bool }, new[] { "a", "b", "c", "d" });
        other.ByIndex<VValueFloat>(0).value = 2.5f;
        other.ByIndex<VValueInt>(1).value = 4;
        other.ByIndex<VValueString>(2).value = "x";

        // Values are matched by name and converted to this Wariant's types. The float 2.5 becomes
        // the int 2, the int 4 becomes the float 4, and "x" fills both c and the nested Wariant's
        // c. The bool d has no match and is not added, so the count stays 4.
        Assert.IsTrue(mine.TryToAbsorb(other));
        Assert.AreEqual(2, mine.ByIndex<VValueInt>(0).value);
        Assert.AreEqual(4f, mine.ByIndex<VValueFloat>(1).value);
        Assert.AreEqual("x", mine.ByIndex<VValueString>(2).value);
        Assert.AreEqual("x", inner.ByIndex<VValueString>(0).value);
        Assert.AreEqual(4, mine.Count);

        // A loaded Wariant is parsed before it is absorbed.
        other.ApplyValues();
        var loaded = JsonConvert.DeserializeObject<Wariant>(JsonConvert.SerializeObject(other));
        mine.ByIndex<VValueString>(2).value = "y";
        mine.TryToAbsorb(loaded);
        Assert.AreEqual("x", mine.ByIndex<VValueString>(2).value);
    }

    [Test]
    public void TextIsFilledByTheValuesTypes()
    {
        var w = new Wariant();
        w.FormValues(new[] { VValue.EType.Int, VValue.EType.Float, VValue.EType.Int, VValue.EType.Float, VValue.EType.TownRef,
            VValue.EType.PersonRef, VValue.EType.OrganizationRef, VValue.EType.QuestRef, VValue.EType.Goods, VValue.EType.ItemRef, VValue.EType.String },
            new[] { "price", "attitude", "days", "percent", "town", "person", "org", "quest", "goods", "item", "note" });
        w.ByIndex<VValueInt>(0).value = 1200;
        w.ByIndex<VValueFloat>(1).value = 5;
        w.ByIndex<VValueInt>(2).value = -2;
        w.ByIndex<VValueFloat>(3).value = 0.25f;
        w.ByIndex<VValueTownRef>(4).value.townName = "Denver";
        w.ByIndex<VValuePersonRef>(5).value = new PersonRef(2);
        w.ByIndex<VValueOrganizationRef>(6).value.name = "Bandits";
        w.ByIndex<VValueQuestRef>(7).value.questId = "Shares";
        w.ByIndex<VValueGoods>(8).value = EEconomyGoodsType.Oil;
        w.ByIndex<VValueItemRef>(9).value = new QuestItemRef(50, 1);
        w.ByIndex<VValueString>(10).value = "two words";
        w.ApplyValues();
        const string text = "{price} {attitude} {days} {percent} {town} {person} {org} {quest} {goods} {item} {note}";

        // In plain form, ints print as they are, floats get one decimal (0.25 shows as 0.2), the
        // person shows by name with its underscore, and the string is quoted.
        Assert.AreEqual("1200 5.0 -2 0.2 Denver Black_Bart gang leader Bandits Shares Oil 50 \"two words\"", w.ApplyToText(text));
        // With the second argument true, the same values take display forms: 1200 under price
        // shows as $1,200.00, 5 under attitude as +5, -2 under days as -2 d, 0.25 under percent as
        // 25%. The underscore and the quotes are dropped.
        Assert.AreEqual("$1,200.00 +5 -2 d 25% Denver Black Bart gang leader Bandits Shares Oil 50 two words", w.ApplyToText(text, true));
        // Recoloured, a negative number alone takes the bad colour.
        string colored = w.ApplyToText("{price} {days} {town}", true, true);
        Assert.AreEqual("<color=#7A5200>$1,200.00</color> <color=#551111>-2 d</color> <color=#7A5200>Denver</color>", colored);
    }

    [Test]
    public void BracketedKeysGetATownASpanOrAPerson()
    {
        var w = new Wariant();
        // #town1 becomes a ref to an existing town, #Sierra a span over nodes 1 and 2, and
        // #person1 an existing person. #nothing makes no value, so the count is 3.
        w.ExpandByBracketedValues("Go to {#town1}, pass {#Sierra}, find {#person1} and {#nothing}.");
        Assert.IsNotNull(w.ByName("#town1") as VValueTownRef);
        Assert.IsNotNull(Game.wmNodeManager.GetTown(((VValueTownRef)w.ByName("#town1")).value.townName));
        SpanRef span = ((VValueSpanRef)w.ByName("#Sierra")).value;
        Assert.AreEqual(new[] { 1, 2 }, new[] { span.First, span.Second });
        Assert.IsTrue(Game.personPool.PersonExists(((VValuePersonRef)w.ByName("#person1")).value.personUID));
        Assert.IsNull(w.ByName("#nothing"));
        Assert.AreEqual(3, w.Count);
        // In display form, the span prints as the names of the towns at its two ends.
        StringAssert.StartsWith("pass Portland - Sacramento", w.ApplyToText("pass {#Sierra}", true));
    }
}
