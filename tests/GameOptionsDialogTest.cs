/*
 * Checks the two game options dialogs: NUGameOptionsDialog2 from UIManager and NUGameOptionsDialog
 * found under NURoot. Changes made through the toggles, sliders and dropdowns act at once; OK
 * keeps them and saves, while Cancel and Close put back what the dialog showed when it opened.
 * Sound, language, units, window and run-in-background settings are static and saved, so the setup
 * resets them before each test.
 */
using System.IO;
using System.Linq;
using NUnit.Framework;
using UnityEngine;
using UnityEngine.UI;

[TestFixture]
public class GameOptionsDialogTest
{
    [SetUp]
    public void ResetOptions()
    {
        SoundManager.SoundOn = true;
        SoundManager.MusicOn = true;
        SoundManager.MusicVolume = 0.5f;
        Options.Language = ELLanguage.English;
        LocalizationHelper.SetLanguage(ELLanguage.English);
        Options.UnitsSystem = EUnitsSystem.Imperial;
        Options.FullScreen = false;
        Options.RunInBackground = false;
        // Every test starts in a 1280×720 window.
        Screen.SetResolution(1280, 720, false);
    }

    private static NUGameOptionsDialog Dialog
    {
        // Passing true finds the dialog while it is inactive.
        get { return UIManager.instance.NURoot.GetComponentInChildren<NUGameOptionsDialog>(true); }
    }

    [Test]
    public void MenuDialogShowsAndAppliesTheOptions()
    {
        NUGameOptionsDialog2 dialog = UIManager.instance.GameOptionsDialog2;
        dialog.Show(-1);
        // The dimmer is on while the dialog is open and off again after OK or Close.
        Assert.IsTrue(NUDimmer.Activated());
        Assert.AreEqual("Game Settings", dialog.Caption);
        Assert.IsTrue(dialog.soundOn.isOn && dialog.musicOn.isOn);
        Assert.AreEqual(0.5f, dialog.musicVolume.value);
        Assert.IsTrue(dialog.hiRestextures.interactable);
        // This dialog lists the languages in a different order from the older dialog's enum order.
        Assert.AreEqual(new[] { "English", "German", "Russian", "Ukrainian" }, dialog.languageDropdown.options.Select(o => o.text).ToArray());

        // The music toggle acts at once; OK keeps the rest and saves.
        dialog.musicOn.isOn = false;
        // The music toggle changes SoundManager.MusicOn at once, before OK.
        Assert.IsFalse(SoundManager.MusicOn);
        dialog.runInBackground.isOn = true;
        // The units dropdown is set by the enum's value.
        dialog.unitsSystemDropdown.value = (int)EUnitsSystem.Metric;
        dialog.transform.Find("Buttons/Ok").GetComponent<Button>().onClick.Invoke();
        Assert.IsFalse(NUDimmer.Activated());
        Assert.IsFalse(dialog.gameObject.activeSelf);
        Assert.IsTrue(Options.RunInBackground && Application.runInBackground);
        Assert.AreEqual(EUnitsSystem.Metric, Options.UnitsSystem);
        // OK writes the settings to PlayerPrefs.json in the save folder, with the flag as 1.
        StringAssert.Contains("\"RunInBackground\":1", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json")));

        // Cancel and Close put back what was shown.
        dialog.Show(-1);
        Assert.IsFalse(dialog.musicOn.isOn);
        dialog.musicOn.isOn = true;
        dialog.musicVolume.value = 0.9f;
        // The volume slider acts at once, and Cancel then puts back 0.5.
        Assert.AreEqual(0.9f, SoundManager.MusicVolume);
        dialog.transform.Find("Buttons/Cancel").GetComponent<Button>().onClick.Invoke();
        Assert.IsFalse(SoundManager.MusicOn);
        Assert.AreEqual(0.5f, SoundManager.MusicVolume);
        dialog.Show(-1);
        dialog.soundOn.isOn = false;
        dialog.transform.Find("Frame/CloseButton").GetComponent<Button>().onClick.Invoke();
        // Close acts like Cancel, so the sound stays on.
        Assert.IsTrue(SoundManager.SoundOn);
        Assert.IsFalse(NUDimmer.Activated());
    }

    [Test]
    public void LanguageChoiceActsAtOnceAndIsSentOnlyWhenChanged()
    {
        NUGameOptionsDialog2 dialog = UIManager.instance.GameOptionsDialog2;
        dialog.Show(-1);
        // Metric is chosen first to check that the language change keeps it (below).
        dialog.unitsSystemDropdown.value = (int)EUnitsSystem.Metric;
        // The list is opened so that the check below can show that a choice closes it.
        dialog.languageDropdown.Show();
        int sent = Game.statisticManager.sentEvents.Count;

        // Index 2 is Russian in this dialog's list, while (int)ELLanguage.Ukrainian is 2 in the
        // older dialog's enum order, so this dialog maps by list position.
        dialog.languageDropdown.value = 2;
        Assert.AreEqual(ELLanguage.Russian, LocalizationHelper.Language());
        Assert.AreEqual(ELLanguage.Russian, Options.Language);
        Assert.AreEqual("Настройки игры", dialog.Caption);
        Assert.IsNull(dialog.languageDropdown.transform.Find("Dropdown List"));
        Assert.AreEqual("Метрическая", dialog.unitsSystemDropdown.options[1].text);
        Assert.AreEqual((int)EUnitsSystem.Metric, dialog.unitsSystemDropdown.value);
        // One statistics event is sent, with the language name as its value.
        Assert.AreEqual(sent + 1, Game.statisticManager.sentEvents.Count);
        Assert.AreEqual("Russian", Game.statisticManager.sentEvents.Last().Value);

        dialog.OnLanguageChanged(2);
        // Choosing the language that is already set sends nothing more.
        Assert.AreEqual(sent + 1, Game.statisticManager.sentEvents.Count);
        dialog.OnButtonCancelClicked();
        // Cancel puts back English and the English caption.
        Assert.AreEqual(ELLanguage.English, LocalizationHelper.Language());
        Assert.AreEqual("Game Settings", dialog.Caption);
    }

    [Test]
    public void TabsOpenTheAskedOneOrTheLast()
    {
        NUGameOptionsDialog dialog = Dialog;
        // Show(1) opens the audio tab only.
        dialog.Show(1);
        Assert.IsTrue(dialog.audioSection.activeSelf);
        Assert.IsFalse(dialog.graphicsSection.activeSelf || dialog.miscSection.activeSelf || dialog.eventsSection.activeSelf);
        dialog.tabsArray[3].isOn = true;
        Assert.IsTrue(dialog.miscSection.activeSelf && !dialog.audioSection.activeSelf);
        // Turning on tab 3 turns off tab 1, since the tab toggles switch each other off.
        Assert.IsFalse(dialog.tabsArray[1].isOn);
        dialog.OnButtonCancelClicked();

        // With -1 the dialog reopens the last tab, misc.
        dialog.Show(-1);
        Assert.IsTrue(dialog.miscSection.activeSelf);
        // Its languages are in enum order, and a choice acts at once.
        Assert.AreEqual(new[] { "English", "Russian", "Ukrainian", "German" }, dialog.languageDropdown.options.Select(o => o.text).ToArray());
        // In this dialog the dropdown index is the enum value, so (int)German is index 3.
        dialog.languageDropdown.value = (int)ELLanguage.German;
        Assert.AreEqual(ELLanguage.German, LocalizationHelper.Language());
        dialog.OnCloseAction();
        // Closing puts back the language shown when the dialog opened.
        Assert.AreEqual(ELLanguage.English, LocalizationHelper.Language());
    }

    [Test]
    public void FullScreenToggleFollowsTheScreenAndKeepsTheWindowSize()
    {
        NUGameOptionsDialog2 dialog = UIManager.instance.GameOptionsDialog2;
        // The window size is set before the dialog opens, so the dialog keeps 1024×600 as the
        // window to go back to.
        Screen.SetResolution(1024, 600, false);
        dialog.Show(-1);
        dialog.fullScreen.isOn = true;
        Assert.IsTrue(Screen.fullScreen);
        // In full screen the width is expected to be 1920.
        Assert.AreEqual(1920, Screen.width);
        dialog.fullScreen.isOn = false;
        Assert.IsFalse(Screen.fullScreen);
        Assert.AreEqual(1024, Screen.width);
        // Leaving full screen restores the 1024×600 window.
        Assert.AreEqual(600, Screen.height);

        Screen.fullScreen = true;
        dialog.Update();
        Assert.IsTrue(dialog.fullScreen.isOn);
        // Update only copies the screen's full-screen state to the toggle and leaves the size
        // alone.
        Assert.AreEqual(1024, Screen.width);
        dialog.OnButtonCancelClicked();
        // Cancel puts back the windowed mode the dialog saw when it opened.
        Assert.IsFalse(Screen.fullScreen);

        NUGameOptionsDialog other = Dialog;
        other.Show(0);
        Screen.fullScreen = true;
        // The older dialog syncs its toggle with the screen in the same way.
        other.Update();
        Assert.IsTrue(other.fullScreen.isOn);
        other.OnButtonCancelClicked();
    }
}
