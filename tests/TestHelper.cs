using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Helpers of the tests: folders, frames and the objects a test looks for.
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
}
