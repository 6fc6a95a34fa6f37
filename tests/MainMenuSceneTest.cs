/*
 * Builds the main menu scene by hand for each test. The buttons, logo, version text, screenshot,
 * banners and change log are wired onto a MainMenuScene on an inactive root, with a
 * WorldMapSwitcher alongside it. Enter then activates the root and sends Start, and OnGUI feeds a
 * made-up event to the scene, so each test drives its own input and frames. The tests run in a set
 * order: the first entry with its logos and save checks, then each button's dialog or link, then
 * the save that Continue loads.
 */
using System.IO;
using System.Linq;
using NUnit.Framework;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The menu scene as Unity loads it: its objects are made inactive, wired, then activated (Awake),
/// and the host calls Start, Update and OnGUI.
/// </summary>
[TestFixture]
public class MainMenuSceneTest
{
    private MainMenuScene _scene;
    private WorldMapSwitcher _worldMap;

    /// <summary>
    /// Makes a named child of parent that carries a component T; SetParent with false keeps the
    /// child's local position, rotation and scale.
    /// </summary>
    private static T Child<T>(GameObject parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go.AddComponent<T>();
    }

    [SetUp]
    public void LoadMenuScene()
    {
        TestHelper.BehindLicenceCheck();
        Application.persistentDataPath = TestHelper.FreshFolder();
        Options.CurrentGameGuid = null;
        var root = new GameObject("MainMenu");
        // The root is inactive so Awake waits until Enter activates it, after every field below
        // has been set.
        root.SetActive(false);
        _scene = root.AddComponent<MainMenuScene>();
        foreach (string button in new[] { "continue", "newGame", "load", "options", "score", "credits", "exit", "twitter", "vk", "facebook" })
        {
            // Each button is set through reflection on the public field made of its name plus
            // Button, for example continueButton.
            typeof(MainMenuScene).GetField(button + "Button").SetValue(_scene, Child<Button>(root, button));
        }
        _scene.logoImage = Child<Image>(root, "Logo");
        _scene.logoRootGO = _scene.logoImage.gameObject;
        _scene.version = Child<Text>(root, "Version");
        _scene.sceneScreenShot = Child<Image>(Child<Transform>(root, "ScreenShotFrame").gameObject, "ScreenShot");
        _scene.bannersGo = Child<Transform>(root, "Banners").gameObject;
        _scene.changeLogManager = Child<ChangeLogManager>(root, "ChangeLog");
        _scene.changeLogManager.version = "1";
        _scene.changeLogManager.changeLog = "First release";
        // The world map object exists so the test can check that the menu hides it.
        _worldMap = new GameObject("WorldMapSwitcher").AddComponent<WorldMapSwitcher>();
        _worldMap.worldMapGo = Child<Transform>(_worldMap.gameObject, "WorldMap").gameObject;
    }

    [TearDown]
    public void UnloadMenuScene()
    {
        Object.Destroy(_scene.gameObject);
        Object.Destroy(_worldMap.gameObject);
        // Cleared here because the first test turns it on.
        SpecialModifiersDebugFlags.Context.worldMapTest = false;
    }

    private void Enter()
    {
        _scene.gameObject.SetActive(true);
        _scene.SendMessage("Start");
    }

    private void OnGUI(EventType type, KeyCode key = KeyCode.None)
    {
        // Event.current is set so the scene's OnGUI reads this event.
        Event.current = new Event { type = type, keyCode = key };
        _scene.OnGUI();
    }

    /// <summary>
    /// Runs first so that it sees the menu's first entry, which it then ends.
    /// </summary>
    [Test, Order(1)]
    public void FirstEntryChecksSavesAndShowsTheLogos()
    {
        // A player's start, not a test run: the saves are checked.
        Game.IsUnitTestRunning = false;
        Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "Saves"));
        // This save file is not valid JSON, so the save check should report it.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "Saves", "old.User.save"), "{ not json");
        SpecialModifiersDebugFlags.Context.worldMapTest = true;
        // With 1024 MB of graphics memory the texture limit drops to 1; the size is set back to
        // 4096 after Enter.
        SystemInfo.graphicsMemorySize = 1024;
        Enter();
        Assert.AreEqual(1, QualitySettings.masterTextureLimit);
        SystemInfo.graphicsMemorySize = 4096;

        Assert.IsTrue(UIManager.messagePool.messages.Any(m => m.text.StartsWith("The save old.User.save can't be loaded")));
        Assert.IsTrue(UIManager.messagePool.messages.Any(m => m.text == "First release"));
        // The change log for version 1 appears once as a message and is then disabled.
        Assert.IsFalse(_scene.changeLogManager.Enabled);
        StringAssert.IsMatch(@"^© 2015-\d{4} Sample Studio Inc\. All rights reserved\. v0\.9\.1$", _scene.version.text);
        Assert.IsFalse(_scene.sceneScreenShot.transform.parent.gameObject.activeSelf);
        Assert.IsFalse(_scene.continueButton.gameObject.activeSelf);
        Assert.IsTrue(_scene.loadButton.gameObject.activeSelf);
        // The world map stays hidden in the menu even with worldMapTest on.
        Assert.IsFalse(_worldMap.worldMapGo.activeSelf);
        Assert.AreEqual(ESceneType.MainMenu, Game.SceneType);
        // The game panels are hidden while the menu exists and come back once the scene is
        // destroyed.
        Assert.IsFalse(UIManager.instance.transform.Find("GamePanels").gameObject.activeSelf);

        // Each logo shows for showTime (2 s) with its alpha from the curve.
        Assert.IsTrue(MainMenuScene.IsLogoVisible);
        Assert.AreEqual("logo_publisher", _scene.logoImage.sprite.name);
        TestHelper.Frame(1);
        _scene.Update();
        // After 1 s the first logo is fully opaque.
        Assert.AreEqual(1, _scene.logoImage.color.a, 1e-5f);
        TestHelper.Frame(1.1f);
        _scene.Update();
        _scene.Update();
        // At 2.1 s, past the 2 s show time, the studio logo follows.
        Assert.AreEqual("logo_studio", _scene.logoImage.sprite.name);

        // A key skips the rest; then the entry ends.
        OnGUI(EventType.KeyDown, KeyCode.Escape);
        _scene.Update();
        Assert.IsFalse(MainMenuScene.IsLogoVisible);
        Assert.IsFalse(_scene.logoRootGO.activeSelf);
        Assert.IsFalse(Game.isEntryStart);
        Assert.IsFalse(_scene.bannersGo.activeSelf);

        Object.Destroy(_scene.gameObject);
        Assert.IsTrue(UIManager.instance.transform.Find("GamePanels").gameObject.activeSelf);
        // Set back for the tests that follow.
        Game.IsUnitTestRunning = true;
    }

    [Test, Order(2)]
    public void ButtonsOpenTheirDialogsAndLinks()
    {
        var save = TestHelper.SaveData("g1", "Portland");
        // With only a User save, Load is offered but Continue is not.
        SaveGameProvider.Save(save, ESaveType.User);
        Enter();
        Assert.IsTrue(_scene.loadButton.gameObject.activeSelf);
        Assert.IsFalse(_scene.continueButton.gameObject.activeSelf);

        _scene.optionsButton.onClick.Invoke();
        Assert.AreEqual(UIManager.instance.GameOptionsDialog2, NUDimmer.Top());
        // Escape on key up closes the options dialog.
        OnGUI(EventType.KeyUp, KeyCode.Escape);
        Assert.IsFalse(NUDimmer.Activated());

        _scene.newGameButton.onClick.Invoke();
        Assert.AreEqual(UIManager.instance.NewGameDialog3, NUDimmer.Top());
        UIManager.instance.NewGameDialog3.OnCloseAction();

        _scene.scoreButton.onClick.Invoke();
        Assert.AreEqual(UIManager.instance.ScoreDialog, NUDimmer.Top());
        UIManager.instance.ScoreDialog.OnCloseAction();

        _scene.creditsButton.onClick.Invoke();
        StringAssert.StartsWith("Game design - Sample Studio", UIManager.instance.Credits.rows.text);
        UIManager.instance.Credits.OnCloseAction();

        // Load lists the save; closing refreshes the buttons, now that the save is gone.
        _scene.loadButton.onClick.Invoke();
        Assert.AreEqual(1, UIManager.instance.SaveLoadDialog.slotList.options.Count);
        // The slot is freed while the dialog is open; closing the dialog rebuilds the buttons and
        // hides Load.
        SaveGameProvider.FreeSlot(SaveGameProvider.FindSlot("g1", ESaveType.User));
        UIManager.instance.SaveLoadDialog.OnCloseAction();
        Assert.IsFalse(_scene.loadButton.gameObject.activeSelf);

        _scene.twitterButton.onClick.Invoke();
        _scene.facebookButton.onClick.Invoke();
        Assert.AreEqual(SpecialModifiers.Context.urlFacebook, Application.openedURLs.Last());
        // The vk button shows only while the language is Ukrainian.
        Assert.IsFalse(_scene.vkButton.gameObject.activeSelf);
        LocalizationHelper.SetLanguage(ELLanguage.Ukrainian);
        Assert.IsTrue(_scene.vkButton.gameObject.activeSelf);
        LocalizationHelper.SetLanguage(ELLanguage.English);

        int quits = Application.quitCount;
        _scene.exitButton.onClick.Invoke();
        // Exit quits exactly once.
        Assert.AreEqual(quits + 1, Application.quitCount);
    }

    [Test, Order(3)]
    public void ContinueLoadsTheNewerSaveOfTheMenuOrTheGame()
    {
        SaveGameProvider.Save(TestHelper.SaveData("g1", "WorldMap"), ESaveType.Current);
        SaveGameProvider.Save(TestHelper.SaveData("g1", "Portland"), ESaveType.MenuAndCrash);
        // The Current save is made an hour older, so the MenuAndCrash save is the newer one.
        File.SetLastWriteTimeUtc(SaveGameProvider.FindSlot("g1", ESaveType.Current).path, System.DateTime.UtcNow.AddHours(-1));
        Enter();
        Assert.IsTrue(_scene.continueButton.gameObject.activeSelf);

        MainMenuScene.GameSceneName = "Preface";
        // A set GameSceneName comes before the saves: Continue loads that scene and clears the
        // name.
        _scene.continueButton.onClick.Invoke();
        Assert.AreEqual("Preface", SceneManager.GetActiveScene().name);
        Assert.IsNull(MainMenuScene.GameSceneName);

        _scene.continueButton.onClick.Invoke();
        // Without it, Continue loads the Portland scene from the newer save and makes g1 the
        // current game.
        Assert.AreEqual("Portland", SceneManager.GetActiveScene().name);
        Assert.AreEqual("g1", Options.CurrentGameGuid);
    }
}
