using UnityEngine;

/// <summary>
/// The game's hub: its managers and state are static. Create makes what the menu needs, and the
/// one live Game component (Instance, kept across scenes) runs the game's frame update.
/// </summary>
public class Game : MonoBehaviour
{
    public static Game Instance { get; private set; }

    /// <summary>
    /// Hi-res textures need this much graphics memory, in MB.
    /// </summary>
    private const int HiResTexturesMemorySize = 2048;

    public static SoundManager soundManager;
    public static StatisticManager statisticManager;
    public static ESceneType sceneType;

    public static BaseRandom random
    {
        get { return GameRandom.random; }
    }

    public static bool IsPaused
    {
        get { return MathHelper.IsZero(Time.timeScale); }
    }

    /// <summary>
    /// The frame's real time, which runs on while the game is stopped.
    /// </summary>
    public static float RealDeltaTime
    {
        get { return Time.unscaledDeltaTime; }
    }

    public static bool CanUseHiResTextures
    {
        get { return SystemInfo.graphicsMemorySize >= HiResTexturesMemorySize; }
    }

    /// <summary>
    /// The option of hi-res textures, in effect at once; never on where they can't be used.
    /// </summary>
    public static bool UseHiResTextures
    {
        get { return CanUseHiResTextures && Options.GetBool("UseHiResTextures", true); }
        set
        {
            Options.SetBool("UseHiResTextures", value);
            QualitySettings.masterTextureLimit = UseHiResTextures ? 0 : 1;
        }
    }

    public static void StopTime()
    {
        Time.timeScale = 0;
    }

    public static void ResumeTime()
    {
        Time.timeScale = 1;
    }

    /// <summary>
    /// Makes what is missing of the game's hub, the UI, the statistics and the sound manager.
    /// </summary>
    public static void Create()
    {
        if (Instance == null)
        {
            var go = new GameObject("Game");
            DontDestroyOnLoad(go);
            Instance = go.AddComponent<Game>();
        }
        if (!UIManager.IsAlive)
        {
            UIManager.Create();
        }
        if (statisticManager == null)
        {
            statisticManager = new StatisticManager();
        }
        if (soundManager == null)
        {
            soundManager = new SoundManager();
            SoundManager.CreateSoundRoot(Instance.transform);
            soundManager.Load();
        }
    }

    private void Update()
    {
        soundManager.Update(RealDeltaTime);
    }
}
