using UnityEngine;
using UnityEngine.SceneManagement;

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
    public static Player player;
    public static GameTimeLine timeLine;
    public static WMNodeManager wmNodeManager;
    public static EconomyManager economyManager;
    public static PersonPool personPool;
    public static FeatureManager featureManager;
    public static SceneDescription sceneDescription;
    public static WMNpcManager wmNpcManager;
    public static ItemManager itemManager;
    public static QuestManager questManager;
    public static HistoryEventManager historyEventManager;
    public static GEventManager geventManager;
    public static MailManager mailManager;
    public static StatisticManager statisticManager;
    public static ESceneType sceneType;

    /// <summary>
    /// True until the first entry to the main menu has ended (the logos have been shown).
    /// </summary>
    public static bool isEntryStart = true;

    /// <summary>
    /// Whether unit tests run the game (the tests set it): the menu's first entry then skips the
    /// check of the player's saves.
    /// </summary>
    public static bool IsUnitTestRunning;

    /// <summary>
    /// The name of the game scene being played; null in the main menu.
    /// </summary>
    public string currentScene;

    public EGameProgress GameProgress { get; set; }

    public static ESceneType SceneType
    {
        get { return sceneType; }
        set { sceneType = value; }
    }

    public static BaseRandom random
    {
        get { return GameRandom.random; }
    }

    public static bool IsWorldMap
    {
        get { return sceneType == ESceneType.WorldMap; }
    }

    public static bool IsStation
    {
        get { return sceneType == ESceneType.Station; }
    }

    public static bool IsAction
    {
        get { return sceneType == ESceneType.Action; }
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
    /// What the game checks and sets at launch: the frame rate limit and the options.
    /// </summary>
    public static void LaunchChecks()
    {
        SpecialModifiersContext context = SpecialModifiers.Context;
        Application.targetFrameRate = context.EnableFpsRestriction60 ? context.maxFps : -1;
        Options.Apply();
    }

    /// <summary>
    /// A new scene has started: the dialogs of the scene before are closed.
    /// </summary>
    public void OnNewSceneLoad()
    {
        UIManager.instance.HideDialogs();
    }

    /// <summary>
    /// Starts a new game in the campaign's first scene.
    /// </summary>
    public static void StartNewGame()
    {
        Options.CurrentGameGuid = System.Guid.NewGuid().ToString();
        InitGame(new SerializableSaveData
        {
            player = Player.GetInitData(),
            timeLine = GameTimeLine.GetInitData(),
            wmNodes = WMNodeManager.GetInitData(),
            economy = EconomyManager.GetInitData(),
            persons = PersonPool.GetInitData(),
            features = FeatureManager.GetInitData(),
            items = ItemManager.GetInitData(),
            quests = QuestManager.GetInitData(),
            historyEvents = HistoryEventManager.GetInitData(),
            gevents = GEventManager.GetInitData(),
            mail = MailManager.GetInitData()
        });
        NUScreenLoader.LoadScene(SpecialModifiers.Context.startSceneName);
    }

    /// <summary>
    /// Continues the game of the slot: its data is restored and its scene loaded.
    /// </summary>
    public static void LoadGame(SaveGameProvider.Slot slot)
    {
        Options.CurrentGameGuid = slot.ssd.gameGuid;
        InitGame(slot.ssd);
        NUScreenLoader.LoadScene(slot.ssd.sceneName);
    }

    /// <summary>
    /// Makes the game's state from the data of a new game or a save.
    /// </summary>
    private static void InitGame(SerializableSaveData ssd)
    {
        Instance.GameProgress = ssd.gameProgress;
        itemManager = new ItemManager();
        itemManager.Load(ssd.items);
        player = new Player();
        player.Load(ssd.player);
        if (mailManager != null)
        {
            MailManager.Destroy();
        }
        // One time line for the run: what listens to it (the event panels) hears every game.
        timeLine = timeLine ?? new GameTimeLine();
        timeLine.Load(ssd.timeLine);
        mailManager = MailManager.Instance();
        mailManager.Load(ssd.mail);
        GuidRef<Mail>.SetManager(mailManager);
        wmNodeManager = new WMNodeManager();
        wmNodeManager.Load(ssd.wmNodes);
        economyManager = new EconomyManager();
        economyManager.Load(ssd.economy);
        personPool = new PersonPool();
        personPool.Load(ssd.persons);
        featureManager = new FeatureManager();
        featureManager.Load(ssd.features);
        questManager = new QuestManager();
        questManager.Load(ssd.quests);
        historyEventManager = new HistoryEventManager();
        historyEventManager.Load(ssd.historyEvents);
        geventManager = new GEventManager();
        geventManager.Load(ssd.gevents);
        Singleton<CarriageManager>.Fini();
        Singleton<CarriageManager>.Init();
        Singleton<StationCarriageManager>.Fini();
        Singleton<StationCarriageManager>.Init();
        Train.userTrain = new Train();
        Train.userTrain.Load(ssd.train ?? Train.GetInitData());
        TutorialManager.Instance.Load(ssd.tutorials ?? TutorialManager.GetInitData());
        sceneDescription = sceneDescription ?? new SceneDescription();
        wmNpcManager = new WMNpcManager();
        wmNpcManager.Load(ssd.wmNpcs ?? WMNpcManager.GetInitData());
        if (UIManager.IsAlive)
        {
            UIManager.instance.UpdateEventPanel();
        }
    }

    /// <summary>
    /// Saves the game being played as a save of that type.
    /// </summary>
    public static void SaveGame(ESaveType type)
    {
        SaveGameProvider.Save(new SerializableSaveData
        {
            gameGuid = Options.CurrentGameGuid,
            sceneName = SceneManager.GetActiveScene().name,
            svnRevision = Svn.Revision,
            gameProgress = Instance.GameProgress,
            player = player.GetSaveData(),
            timeLine = timeLine.GetSaveData(),
            wmNodes = wmNodeManager.GetSaveData(),
            economy = economyManager.GetSaveData(),
            persons = personPool.GetSaveData(),
            features = featureManager.GetSaveData(),
            wmNpcs = wmNpcManager.GetSaveData(),
            items = itemManager.GetSaveData(),
            train = Train.userTrain.GetSaveData(),
            tutorials = TutorialManager.Instance.GetSaveData(),
            quests = questManager.GetSaveData(),
            historyEvents = historyEventManager.GetSaveData(),
            gevents = geventManager.GetSaveData(),
            mail = mailManager.GetSaveData()
        }, type);
    }

    /// <summary>
    /// The won campaign is kept as a save of the player's own.
    /// </summary>
    public static void SaveVictory()
    {
        SaveGame(ESaveType.User);
    }

    /// <summary>
    /// Ends the game being played and goes back to the main menu.
    /// </summary>
    public static void Over()
    {
        NUScreenLoader.LoadScene(SpecialModifiers.Context.MainMenuSceneName);
    }

    public static void Exit()
    {
        Application.Quit();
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
        if (wmNpcManager != null)
        {
            timeLine.Update(GameTime.time.DeltaTime);
            wmNpcManager.Update();
            geventManager.Update();
            economyManager.auctionManager.Update();
        }
    }
}
