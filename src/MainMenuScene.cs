/*
 * Drives the main menu scene. Awake wires the buttons, sets up the game state and version label,
 * then starts a sequence of startup logos. Update and CheckIsFirstStart advance that sequence
 * frame by frame while Game.isEntryStart is set, and a key or mouse event in OnGUI skips it.
 * Continue resumes the newer of the menu/crash and current saves, unless that save is corrupted.
 * _updateButtons shows or hides Continue and Load based on which save slots exist.
 * LocalizationChanged shows the VK button only for some languages.
 */
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

//-----------------------------------------------------------------------------
public class MainMenuScene : MonoBehaviour , ILocalized
{
    public ChangeLogManager changeLogManager;
   public GameObject logoRootGO;
   public GameObject bannerSystem;
   public GameObject bannerRoot;
   public Image logoImage;
   public Text version;
   public Image sceneScreenShot;

    [Header("UI buttons")]
   public Button continueButton;
   public Button newGameButton;
   public Button loadButton;
   public Button optionsButton;
   public Button scoreButton;
   public Button creditsButton;
   public Button exitButton;

    public Button twitterButton;

    public Button vkButton;
    public Button facebookButton;

    public GameObject bannersGo;
    /// <summary>
    /// Static, so every menu scene instance shares the same lazily created logo loader and its
    /// state.
    /// </summary>
    private static StartScreenLoader _startScreenLoader = null;
    private StartScreenLoader StartScreenLoader
    {
        get { return _startScreenLoader ?? (_startScreenLoader = new StartScreenLoader()); }
    }

    /// <summary>
    /// Starts true in Awake when the loader has any logos. CheckIsFirstStart sets it false once the
    /// sequence ends or is skipped.
    /// </summary>
    private static bool _isLogoVisible;

    public static bool IsLogoVisible
    {
        get { return _isLogoVisible; }
    }

    private Timer _timer;

    /// <summary>
    /// When set, Continue loads this scene and clears the value instead of loading a save slot.
    /// </summary>
    public static string GameSceneName { get; set; }

    /// <summary>
    /// Set by any key or mouse event during a logo. The next CheckIsFirstStart then ends the whole
    /// sequence, not just the current logo.
    /// </summary>
    private bool _skipLogo = false;

    private Timer ShowLogoTimer
    {
        // Built on first use with the loader's per-logo display time; one timer is reused for
        // every logo.
        get { return _timer ?? (_timer = new Timer(StartScreenLoader.showLogoTime, false)); }

    }

    #region MonoBehaviour Methods

    //-----------------------------------------------------------------------------
    public void
    Start()
    {
        Game.Instance.OnNewSceneLoad();
        // Registering and then calling LocalizationChanged right away makes the VK button match
        // the current language before any change event fires.
        LocalizationHelper.RegisterLocalized(this);
        LocalizationChanged();
        UIManager.instance.OnEnterMainMenu();
    }

    //-----------------------------------------------------------------------------
    public void
    OnDestroy()
    {
        // The UI manager may already be gone during teardown, so the leave notification is skipped
        // then.
        if (UIManager.IsAlive)
        {
            UIManager.instance.OnLeaveMainMenu();
        }
        LocalizationHelper.UnregisterLocalized(this);
    }
    //-----------------------------------------------------------------------------
    public void Awake()
    {
        Game.LaunchChecks();

        LocalizationHelper.Get("Ok", ELCategory.GameLogic);

        if (continueButton != null)
        {
            // Clearing listeners before adding one keeps a handler from being attached twice to
            // the same button.
            continueButton.onClick.RemoveAllListeners();
            continueButton.onClick.AddListener(OnClickContinue);
        }
        else
            Debug.LogWarning("continueButton is not set!");

        if (newGameButton != null)
        {
            newGameButton.onClick.RemoveAllListeners();
            newGameButton.onClick.AddListener(OnClickNewGame);
        }
        else
            Debug.LogWarning("newGameButton is not set!");

        if (loadButton != null)
        {
            loadButton.onClick.RemoveAllListeners();
            loadButton.onClick.AddListener(OnClickLoadGame);
        }
        else
            Debug.LogWarning("loadButton is not set!");

        if (optionsButton != null)
        {
            optionsButton.onClick.RemoveAllListeners();
            optionsButton.onClick.AddListener(OnClickOptions);
        }
        else
            Debug.LogWarning("optionsButton is not set!");

        if (scoreButton != null)
        {
            scoreButton.onClick.RemoveAllListeners();
            scoreButton.onClick.AddListener(OnClickScore);
        }
        else
            Debug.LogWarning("scoreButton is not set!");

        if (creditsButton != null)
        {
            creditsButton.onClick.RemoveAllListeners();
            creditsButton.onClick.AddListener(OnClickCredits);
        }
        else
            Debug.LogWarning("creditsButton is not set!");

        if (exitButton != null)
        {
            exitButton.onClick.RemoveAllListeners();
            exitButton.onClick.AddListener(OnClickExit);
        }
        else
            Debug.LogWarning("exitButton is not set!");

        if (twitterButton != null)
        {
            twitterButton.onClick.RemoveAllListeners();
            twitterButton.onClick.AddListener(OnClickBtnTwitter);
        }
        else
            Debug.LogWarning("twitterButton is not set!");

        if (vkButton != null)
        {
            vkButton.onClick.RemoveAllListeners();
            vkButton.onClick.AddListener(OnClickBtnVK);
        }
        else
            Debug.LogWarning("vkButton is not set!");

        if (facebookButton != null)
        {
            facebookButton.onClick.RemoveAllListeners();
            facebookButton.onClick.AddListener(OnClickBtnFaceBook);
        }
        else
            Debug.LogWarning("facebookButton is not set!");

        Game.SceneType = ESceneType.MainMenu;
        Game.ResumeTime();
        Game.Create();
        Game.Instance.currentScene = null;

        // Must be set before CheckIsFirstStart(0) below, which may clear it when there are no
        // logos.
        _isLogoVisible = StartScreenLoader.ScreenLogosCount > 0;

        // Save checks run only on the first entry into the menu and never under unit tests. Their
        // messages go to the shared message pool.
        if (!Game.IsUnitTestRunning && Game.isEntryStart)
        {
            System.Collections.Generic.List<Message> messageList = SaveGameProvider.CheckSaves();
            if (messageList != null)
            {
                UIManager.messagePool.AddMessages(messageList);
            }
        }

        if (changeLogManager != null && changeLogManager.Enabled)
        {
            changeLogManager.CallChangeLog();
        }

        // A zero time step shows the first logo without advancing any timer, or ends the sequence
        // at once when the loader yields none.
        CheckIsFirstStart(0);

        int currentYear = System.DateTime.Now.Year;
        currentYear = Mathf.Clamp(currentYear, 2016, currentYear);
        var ctx = SpecialModifiers.Context;
        var builder = new StringBuilder();
        builder.Append(ctx.txtCopyright);
        builder.Replace("{currentYear}", currentYear.ToString());
        builder.Append(" v" + ctx.txtVersion);

        builder.Append("."+GameHelper.SvnRevision);

        if (ctx.enableTE)
            builder.Append(", "+ctx.txtTrainiumEdition);

        version.text = builder.ToString();

        // Hides the parent panel of the screenshot image, not just the image.
        sceneScreenShot.transform.parent.gameObject.SetActive(false);

        _updateButtons();
        Game.soundManager.Init();

        if (SpecialModifiersDebugFlags.Context.worldMapTest)
        {
            WorldMapSwitcher.Instance.HideWorldMapGo();
        }
    }

    //-----------------------------------------------------------------------------
    public void Update()
    {
        if (Game.isEntryStart)
        {
            // Runs only while the logo sequence is active; CheckIsFirstStart clears isEntryStart
            // when the sequence ends, which stops these calls.
            CheckIsFirstStart(Time.deltaTime);
        }
    }

    //-----------------------------------------------------------------------------
    public void OnGUI()
    {
        Event e = Event.current;
        GameKeysHandler.HandleKeys(e);

        //To skip logo
        if (ShowLogoTimer.Enable)
        {
            // Any key or mouse event during a logo disables the timer and flags the skip.
            // Returning here keeps that event from reaching the checks below.
            if (e.isKey || e.isMouse)
            {
                _skipLogo = true;
                ShowLogoTimer.Enable = false;
                return;
            }
        }

        if (e == null || !e.isKey || e.type == EventType.KeyDown)
            return;

        if (e.keyCode != SpecialModifiersGUI.Context.escapeButton)
            return;
    }

    #endregion

    #region UI Listeneres

    //-----------------------------------------------------------------------------
    public void OnClickContinue()
    {
        // A pending scene name takes priority over save slots and is used only once.
        if (!string.IsNullOrEmpty(GameSceneName))
        {
            NUScreenLoader.LoadScene(GameSceneName);
            GameSceneName = null;
            return;
        }

        // Continue does nothing if no usable slot is found, even though the button was shown
        // earlier.
        SaveGameProvider.Slot slot = _continueSlot();
        if (slot != null)
            Game.LoadGame(slot);
    }

    //-----------------------------------------------------------------------------
    public void OnClickNewGame()
    {
        UIManager.instance.NewGameDialog3.Show();
    }

    //-----------------------------------------------------------------------------
    public void OnClickLoadGame()
    {
        UIManager.instance.SaveLoadDialog.Show(NUSaveLoadDialog2.EMode.Load, new DialogResultInt(delegate(bool result, int value)
            {
                // Buttons are refreshed whatever the dialog result, since saves may have been
                // added or deleted meanwhile.
                _updateButtons();
            }
            )
        );
    }

    //-----------------------------------------------------------------------------
    public void OnClickOptions()
    {
        UIManager.instance.GameOptionsDialog2.Show(-1);
    }

    //-----------------------------------------------------------------------------
    public void OnClickScore()
    {
        UIManager.instance.ScoreDialog.Show();
    }

    //-----------------------------------------------------------------------------
    public void OnClickCredits()
    {
        UIManager.instance.Credits.Show(true);
    }

    //-----------------------------------------------------------------------------
    public void OnClickExit()
    {
        Game.Exit();
    }
    #endregion

    #region [Logo Screen]

    private void SetLogoScreenContent(ScreenLogo screenLogo)
    {
        logoRootGO.SetActive(true);
        logoImage.sprite = screenLogo.sprite;
        // Turning the timer on makes CheckIsFirstStart keep fading this logo until the timer
        // stops.
        ShowLogoTimer.Enable = true;
    }

    private void UpdateLogoScreen(float progress)
    {
        var color = logoImage.color;
        // Logo opacity is read from the loader's curve at the timer's progress, so the fade shape
        // comes from the curve and not from code.
        color.a = StartScreenLoader.animationCurveLogo.Evaluate(progress);
        logoImage.color = color;
    }
    #endregion


    #region Checking saves

    private SaveGameProvider.Slot
    _continueSlot()
    {
        // Slots are limited to the current game's guid only when the visibleGameSessions flag is
        // on; otherwise null is passed for any session.
        string company = (SpecialModifiersDebugFlags.Context.visibleGameSessions)
            ? Options.CurrentGameGuid
            : null;

        SaveGameProvider.Slot menuSave = SaveGameProvider.FindSlot(company, ESaveType.MenuAndCrash);
        SaveGameProvider.Slot currentSave = SaveGameProvider.FindSlot(company, ESaveType.Current);
        SaveGameProvider.Slot slot = menuSave;

        // The current save replaces the menu/crash save when no menu save exists or the current
        // one was written later. On equal write times the menu save wins.
        if (slot == null || (currentSave != null && currentSave.FileWriteTime > slot.FileWriteTime))
            slot = currentSave;

        // проверяем слот на испорченные данные
        if (slot != null)
        {
            string corrupted = SaveGameProvider.SaveDataError(slot.ssd);
            if (corrupted != null)
                slot = null;
        }

        return slot;
    }

    private void
    _updateButtons()
    {
        SaveGameProvider.Slot slot = _continueSlot();
        // Continue is shown only for a slot with save data and no corruption marker. _continueSlot
        // has already dropped slots whose data fails SaveDataError.
        bool enableContinue = slot != null && slot.ssd != null && slot.corrupted == null;
        continueButton.gameObject.SetActive(enableContinue);

        // Load is shown if any user, current or quick save exists in any session, since null is
        // passed as the company.
        SaveGameProvider.Slot saveSlot = SaveGameProvider.FindSlot(null, ESaveType.User) ?? SaveGameProvider.FindSlot(null, ESaveType.Current) ?? SaveGameProvider.FindSlot(null, ESaveType.Quick);
        loadButton.gameObject.SetActive(saveSlot != null);
        scoreButton.gameObject.SetActive(true);
    }
    #endregion

    /// <summary>
    /// Called once from Awake with dt 0, then every frame from Update while isEntryStart is set.
    /// Each call either advances the current logo's fade or moves to the next logo.
    /// </summary>
    private void CheckIsFirstStart(float dt = 0)
    {
        ShowLogoTimer.Update(dt);

        // If it necessary to show logo
        if (ShowLogoTimer.Enable)
        {
            UpdateLogoScreen(ShowLogoTimer.Progress);
            return;
        }

        // Fetched before the skip check, so a skip also takes one logo from the loader.
        ScreenLogo logo = StartScreenLoader.NextLogo();

        if (logo == null || _skipLogo)
        {
            _isLogoVisible = false;
            logoRootGO.SetActive(false);
            // Ending the sequence also stops Update from calling this method again. The banners
            // then follow the debug flag.
            Game.isEntryStart = false;
            bannersGo.SetActive(SpecialModifiersDebugFlags.Context.enableBanners);
            return;
        }

        SetLogoScreenContent(logo);
    }

    #region UI Listeneres

    public void
        OnClickBtnTwitter()
    {
        Application.OpenURL(SpecialModifiers.Context.urlTwitter);
    }

    public void
        OnClickBtnFaceBook()
    {
        Application.OpenURL(SpecialModifiers.Context.urlFacebook);
    }

    public void
        OnClickBtnVK()
    {
        Application.OpenURL(SpecialModifiers.Context.urlVK);
    }

    public void LocalizationChanged()
    {
        if (vkButton != null)
        {
            ELLanguage lang = LocalizationHelper.Language();
            // VK is shown only for Russian and Ukrainian; for any other language it is hidden.
            if (lang == ELLanguage.Russian || lang == ELLanguage.Ukrainian)
                vkButton.gameObject.SetActive(true);
            else
                vkButton.gameObject.SetActive(false);
        }
    }
    #endregion
}
