/*
 * Checks game data objects without a running game: a carriage storage context loaded from a test
 * resource and looked up by upgrade flag, how an Enemy chooses between the contexts of its object
 * and its own fields, and that MinMaxRange includes both of its ends.
 */
using NUnit.Framework;
using UnityEngine;

[TestFixture]
public class GameDataTest
{
    [Test]
    public void UpgradeInfoIsFoundByTheBitOfItsFlag()
    {
        CarriageStorageContext context = Resources.Load<CarriageStorageContextHolder>("Test/CarriageStorage").context;
        UpgradeDescription capacity = context.GetUpgradeInfo(ECarriageUpgrade.Capacity);
        Assert.AreEqual("Capacity", capacity.name);
        Assert.AreEqual("Benches", capacity.GetDescriptionByLevel(0));
        // Level 1 gives an empty string, not null.
        Assert.AreEqual(string.Empty, capacity.GetDescriptionByLevel(1));
        // An upgrade with no entry in the context gives null.
        Assert.IsNull(context.GetUpgradeInfo(ECarriageUpgrade.Weapon));
    }

    [Test]
    public void EnemyTakesTheContextOfItsObjectFirst()
    {
        var character = new CharacterContext();
        var transport = new TransportContext();
        var enemy = new Enemy { obj = Resources.Load<GameObject>("Test/Bandit"), CharacterContext = character, TransportContext = transport };
        // While obj is set, the context of its CharacterHolder wins over the CharacterContext
        // field.
        Assert.AreSame(enemy.obj.GetComponent<CharacterHolder>().Context, enemy.GetCharacterContext());
        Assert.AreNotSame(character, enemy.GetCharacterContext());
        Assert.AreSame(transport, enemy.GetTransportContext());
        enemy.obj = null;
        // With obj cleared, the field is used.
        Assert.AreSame(character, enemy.GetCharacterContext());
    }

    [Test]
    public void MinMaxRangeContainsItsEnds()
    {
        var range = new MinMaxRange(2, 5);
        Assert.IsTrue(range.Contains(2) && range.Contains(5));
        Assert.IsFalse(range.Contains(5.5f));
        // A reversed range is not swapped, so it contains nothing between its ends.
        Assert.IsFalse(new MinMaxRange(5, 2).Contains(3));
    }
}
