using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Helpers of the tests: folders, frames, the objects a test looks for and the tactical points it
/// makes.
/// </summary>
public static class TestHelper
{
    /// <summary>
    /// Where tests begin: the boot scene's SteamManager has started Steam, its licence check has
    /// stopped the boot, and what follows the check (SALManager) is made as the boot would.
    /// </summary>
    public static void BehindLicenceCheck()
    {
        System.Type.GetType("SteamManager, Game", true).GetProperty("Instance").GetValue(null);
        Singleton<SALManager>.Init();
    }

    /// <summary>
    /// The data of a new game's save in that scene.
    /// </summary>
    public static SerializableSaveData SaveData(string game, string scene)
    {
        return new SerializableSaveData { gameGuid = game, sceneName = scene, player = Player.GetInitData(), timeLine = GameTimeLine.GetInitData(),
            wmNodes = WMNodeManager.GetInitData(), economy = EconomyManager.GetInitData(), persons = PersonPool.GetInitData(),
            features = FeatureManager.GetInitData(), wmNpcs = new WMNpcManager.Data(), items = ItemManager.GetInitData(),
            quests = new QuestManager.Data(), historyEvents = HistoryEventManager.GetInitData(), gevents = GEventManager.GetInitData(),
            mail = MailManager.GetInitData() };
    }

    public static string FreshFolder()
    {
        string path = Path.Combine(Path.GetTempPath(), "GameTests", Path.GetRandomFileName());
        Directory.CreateDirectory(path);
        return path;
    }

    /// <summary>
    /// Lets dt seconds of real time pass, as one frame.
    /// </summary>
    public static void Frame(float dt)
    {
        Time.Tick(dt);
    }

    /// <summary>
    /// The playing audio sources under root whose clip has that name.
    /// </summary>
    public static List<AudioSource> Playing(Transform root, string clipName)
    {
        return root.GetComponentsInChildren<AudioSource>(true)
            .Where(s => s.isPlaying && s.clip != null && s.clip.name == clipName).ToList();
    }

    /// <summary>
    /// A tactical point of no kind, with its health and armor.
    /// </summary>
    public static TacticalPoint CreateDefaultTacticalPoint(out TacticalPointContext context, float health, float armor)
    {
        TacticalPoint tp = CreateTacticalPoint(out context, ETacticalPointKind.None);
        context.health = health;
        context.armor = armor;
        return tp;
    }

    public static TacticalPoint CreateShelterTacticalPoint(out TacticalPointContext context)
    {
        return CreateTacticalPoint(out context, ETacticalPointKind.Shelter);
    }

    public static TacticalPoint CreateTurretTacticalPoint(out TacticalPointContext context)
    {
        return CreateTacticalPoint(out context, ETacticalPointKind.Turret);
    }

    private static TacticalPoint CreateTacticalPoint(out TacticalPointContext context, ETacticalPointKind kind)
    {
        context = new TacticalPointContext { kind = kind };
        return new TacticalPoint(context);
    }
}
