using UnityEngine;

/// <summary>
/// The game's hub: its managers and state are static. Create makes what the menu needs, and the
/// one live Game component (Instance, kept across scenes) runs the game's frame update.
/// </summary>
public class Game : MonoBehaviour
{
    public static Game Instance { get; private set; }

    public static SoundManager soundManager;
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

    public static void StopTime()
    {
        Time.timeScale = 0;
    }

    public static void ResumeTime()
    {
        Time.timeScale = 1;
    }

    /// <summary>
    /// Makes what is missing of the game's hub, the UI and the sound manager.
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
