/*
 * Tests how save slots are found, deleted and checked. Each test gets a fresh temporary folder as
 * the persistent data path and "g2" as the current game, so slots left by other tests never show
 * up. The Save helper writes a save, finds its slot and backdates the file's write time, so each
 * test controls which slot counts as newest.
 */
using System;
using System.IO;
using NUnit.Framework;
using UnityEngine;

[TestFixture]
public class SaveGameProviderTest
{
    [SetUp]
    public void FreshSaves()
    {
        Application.persistentDataPath = TestHelper.FreshFolder();
        Options.CurrentGameGuid = "g2";
    }

    /// <summary>
    /// hoursAgo sets the file's age: a slot saved with 1 is newer than one saved with 2.
    /// </summary>
    private static SaveGameProvider.Slot Save(string game, ESaveType type, int hoursAgo)
    {
        SaveGameProvider.Save(TestHelper.SaveData(game, "Portland"), type);
        SaveGameProvider.Slot slot = SaveGameProvider.FindSlot(game, type);
        File.SetLastWriteTimeUtc(slot.path, DateTime.UtcNow.AddHours(-hoursAgo));
        return slot;
    }

    [Test]
    public void SlotsAreFoundNewestFirstByGameAndType()
    {
        Save("g1", ESaveType.Current, 1);
        Save("g2", ESaveType.Current, 2);
        Save("g2", ESaveType.MenuAndCrash, 3);
        // With a null game, FindSlot searches every game and returns the newest slot of that type.
        // Here g1, one hour old, beats g2, two hours old. The one-argument overload looks only at
        // the current game, g2.
        Assert.AreEqual("g1", SaveGameProvider.FindSlot(null, ESaveType.Current).gameGuid);
        Assert.AreEqual("g2", SaveGameProvider.FindSlot(ESaveType.Current).gameGuid);
        Assert.IsNull(SaveGameProvider.FindSlot(null, ESaveType.Quick));
        Assert.AreEqual("Portland", SaveGameProvider.FindSlot(ESaveType.Current).ssd.sceneName);

        // These two calls remove the current game's Current and MenuAndCrash slots. The g1 slot
        // stays in place.
        SaveGameProvider.DeleteAutoSaveSlot();
        SaveGameProvider.DeleteMenuSaveSlot();
        Assert.IsNull(SaveGameProvider.FindSlot(ESaveType.Current));
        Assert.IsNull(SaveGameProvider.FindSlot(ESaveType.MenuAndCrash));
        Assert.IsNotNull(SaveGameProvider.FindSlot("g1", ESaveType.Current));
    }

    [Test]
    public void UnreadableAndIncompleteSavesAreReported()
    {
        SaveGameProvider.Save(new SerializableSaveData { gameGuid = "g2" }, ESaveType.User);
        // "[1," is cut-off JSON. The Quick slot is still found, but it has no data and carries a
        // corrupted message.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "Saves", "g2.Quick.save"), "[1,");
        Assert.AreEqual("The save has no game or scene", SaveGameProvider.FindSlot(ESaveType.User).corrupted);
        SaveGameProvider.Slot quick = SaveGameProvider.FindSlot(ESaveType.Quick);
        Assert.IsNull(quick.ssd);
        Assert.IsNotNull(quick.corrupted);
        Assert.AreEqual("The save is empty", SaveGameProvider.SaveDataError(null));
        SerializableSaveData stateless = TestHelper.SaveData("g2", "Portland");
        stateless.player = null;
        Assert.AreEqual("The save has no game state", SaveGameProvider.SaveDataError(stateless));
        // The folder holds two saves and both are bad. CheckSaves returns two entries for them.
        Assert.AreEqual(2, SaveGameProvider.CheckSaves().Count);
    }
}
