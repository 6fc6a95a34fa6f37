/*
 * Settings dialog with graphics, audio, events and misc tabs that previews most changes live, then
 * commits or rolls them back when it closes. Show copies the current sound and option values into
 * the _save fields and loads them into the controls. While it does so, the _inShow counter stops
 * the change handlers from acting on those assignments. The toggle and slider handlers push
 * changes to SoundManager, Screen and Options at once. OK runs Apply and saves Options, while
 * Cancel and the close action run Revert to restore the copied values; either path reports its
 * result through CallBackResult once and then clears it.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;


public class NUGameOptionsDialog : NUDialog<NUGameOptionsDialog>, ILocalized
{
    [Header("Tabs")]
    public GameObject graphicsSection;
    public GameObject audioSection;
	public GameObject miscSection;
	public GameObject eventsSection;
    public Toggle[] tabsArray;
    
	[Header("Graphics Tab")]
    public Toggle hardwareShadows;
    public Toggle fullScreen;
    public CanvasGroup resolutions;
	public Toggle[] resToggles;

    [Header("Audio Tab")]
    public Toggle soundOn;
    public Slider soundVolume;
    public Toggle musicOn;
    public Slider musicVolume;

	[Header("Events Tab")]
	public Toggle TE_HistoryEventStarted;
	public Toggle TE_HistoryEventEnded;
	public Toggle TE_QuestFailed;
	public Toggle TE_TeammateHealed;
	public Toggle TE_Carriagerepaired;
	public Toggle TE_OfficeOpenClosed;
	public Toggle TE_BankOperationTermEnded;
	public Toggle TE_EveryDay;
	public Toggle TE_Every8Hours;
	public Toggle TE_EveryHour;


	[Header("Misc Tab")]
    public Dropdown languageDropdown;
    public Dropdown unitsSystemDropdown;
    public Toggle screenBorderAutoScrolling;
	public Toggle automaticallyBuyCoal;
	public Toggle runInBackground;
	public Toggle showMonthlyReport;

    #region Common Variables
    /// <summary>
    /// Index into tabsArray of the tab opened last (graphics 0, audio 1, events 2, misc 3); Show
    /// reuses it when no starting tab is given.
    /// </summary>
    int _initialTab;
    /// <summary>
    /// Re-entrancy counter: while it is above zero, OnToggleChanged ignores callbacks caused by the
    /// dialog setting its own controls.
    /// </summary>
    int _inShow;
    #endregion

    #region Video
    /// <summary>
    /// Windowed size, kept so that leaving full screen can go back to it.
    /// </summary>
    int _winWidth;
    int _winHeighth;
    int _nativeWidth;
    int _nativeHeight;
    #endregion

    #region Initial options
    private bool _saveShadows;
    private bool _saveFullScreen;
    private bool _saveRunInBackground;
    private bool _saveSoundOn;
    private float _saveSoundVolume;
    private bool _saveMusicOn;
    private float _saveMusicVolume;
    private ELLanguage _saveLanguage;
    private EUnitsSystem _saveUnitsSystem;
    #endregion

    private DialogResult CallBackResult { get; set; }

    public void Awake()
    {
        List<Dropdown.OptionData> languages = new List<Dropdown.OptionData>();
        // Each dropdown index equals its ELLanguage value, so items follow enum order and Show
        // selects one by casting the saved language to int.
        for (int id = 0; id < Enum.GetValues(typeof(ELLanguage)).Length; id++)
        {
            string localizationName = ((ELLanguage)id).ToString();
            languages.Add(new Dropdown.OptionData(localizationName.Localize(ELCategory.Name)));
        }
        languageDropdown.options = languages;

        _fillUnitSystemDropdown();
        LocalizationHelper.RegisterLocalized(this);
    }

    public void Update()
    {
        // Keeps the full-screen toggle in step when the screen mode changes outside the dialog.
        // _inShow is raised so the toggle's callback does not call SetResolution again.
        if( _inShow == 0 && Screen.fullScreen != fullScreen.isOn )
        {
            _inShow = _inShow+1;
            fullScreen.isOn = Screen.fullScreen;
            _inShow = _inShow-1;
        }
    }

    void _fillUnitSystemDropdown()
    {
        List<Dropdown.OptionData> unitSystems = new List<Dropdown.OptionData>();
        for (int id = 0; id < Enum.GetValues(typeof(EUnitsSystem)).Length; id++)
        {
            string sID = ((EUnitsSystem)id).ToString();
            unitSystems.Add(new Dropdown.OptionData(sID.Localize(ELCategory.Name)));
        }
        unitsSystemDropdown.options = unitSystems;
    }

    public void Show(int startingTab = -1)
    {
        // Raised while controls are loaded, so their change events neither write settings back nor
        // switch the resolution.
        _inShow = _inShow+1;

        SetDialogLocalizedCaption("Game Settings".Localize(ELCategory.GameLogic));

        soundOn.isOn = _saveSoundOn = SoundManager.SoundOn;
        soundVolume.value = _saveSoundVolume = SoundManager.SoundVolume;
        soundVolume.interactable = soundOn.isOn;
        musicOn.isOn = _saveMusicOn = SoundManager.MusicOn;
        musicVolume.value = _saveMusicVolume = SoundManager.MusicVolume;
        musicVolume.interactable = musicOn.isOn;

        hardwareShadows.isOn = _saveShadows = Options.UseRealtimeShadows;
        fullScreen.isOn = _saveFullScreen = Options.FullScreen;
        runInBackground.isOn = _saveRunInBackground = Options.RunInBackground;

        _saveLanguage = Options.Language;
        _saveUnitsSystem = Options.UnitsSystem;
        screenBorderAutoScrolling.isOn = Options.ScreenBorderAutoScrolling;
		automaticallyBuyCoal.isOn = Options.AutomaticallyBuyCoal;
		showMonthlyReport.isOn = Options.ShowMonthlyReport;

        // Native size comes from the last entry of Screen.resolutions. When the game is already in
        // full screen there is no window size to keep, so the windowed size defaults to the native
        // size.
        Resolution r = Screen.resolutions[Screen.resolutions.Length-1];
        _nativeWidth = r.width;
        _nativeHeight = r.height;
        if( !Screen.fullScreen )
        {
            _winWidth = Screen.width;
            _winHeighth = Screen.height;
        }
        else
        {
            _winWidth = _nativeWidth;
            _winHeighth = _nativeHeight;
        }

        languageDropdown.value = (int)_saveLanguage;
        unitsSystemDropdown.value = (int)_saveUnitsSystem;

        _inShow = _inShow-1;

        base.Show();

        // Opens the given tab, or the one used last when -1 is passed.
        if (startingTab != -1)
        {
            _initialTab = startingTab;
        }
        tabsArray[_initialTab].isOn = true;
    }

    private void Apply()
    {
        SoundManager.SoundOn = soundOn.isOn;
        SoundManager.SoundVolume = soundVolume.value;
        SoundManager.MusicOn = musicOn.isOn;
        SoundManager.MusicVolume = musicVolume.value;

        Options.UseRealtimeShadows = hardwareShadows.isOn;
        Options.FullScreen = fullScreen.isOn;
        Screen.fullScreen = Options.FullScreen;
        Options.UnitsSystem = (EUnitsSystem)unitsSystemDropdown.value;
        Options.ScreenBorderAutoScrolling = screenBorderAutoScrolling.isOn;
		Options.AutomaticallyBuyCoal = automaticallyBuyCoal.isOn;
		Options.ShowMonthlyReport = showMonthlyReport.isOn;
        Options.RunInBackground = runInBackground.isOn;
        Options.Apply();
    }

    private void Revert()
    {
        SoundManager.SoundOn = _saveSoundOn;
        SoundManager.SoundVolume = _saveSoundVolume;
        SoundManager.MusicOn = _saveMusicOn;
        SoundManager.MusicVolume = _saveMusicVolume;
        
		Options.UseRealtimeShadows = _saveShadows;
        Options.RunInBackground = _saveRunInBackground;
		Options.FullScreen = _saveFullScreen;
        Screen.fullScreen = Options.FullScreen;

        LocalizationHelper.SetLanguage(_saveLanguage);
        Options.Language = _saveLanguage;
        Options.UnitsSystem = _saveUnitsSystem;
		
        Options.Apply();
    }

    public void OnButtonOkClicked()
    {
        Apply();
		Options.Save();
		// The callback is cleared after it runs, so each assigned callback reports a result only
		// once.
		if (CallBackResult != null)
		{
			CallBackResult(true);
			CallBackResult = null;
		}

		Show(false);
    }

    public void OnButtonCancelClicked()
    {
        Revert();
		if (CallBackResult != null)
		{
			CallBackResult(false);
			CallBackResult = null;
		}

		Show(false);
    }

	public override void OnCloseAction()
	{
		Revert();
		if (CallBackResult != null)
		{
			CallBackResult(false);
			CallBackResult = null;
		}

		base.OnCloseAction();
	}

	public void OnToggleChanged(Toggle toggle)
    {
        // Ignored while Show or Update is setting controls. It is also raised here so that the
        // side effects below cannot re-enter.
        if (_inShow > 0)
            return;

        _inShow = _inShow+1;
        if( toggle == soundOn )     SoundManager.SoundOn = toggle.isOn;
        else
        if( toggle == musicOn )     SoundManager.MusicOn = toggle.isOn;
        else
        if( toggle == fullScreen )
        {
            // Turning full screen on first saves the current window size, so turning it off later
            // returns to that size rather than the native one.
            if( toggle.isOn )
            {
                _winWidth = Screen.width;
                _winHeighth = Screen.height;
                Screen.SetResolution( _nativeWidth,
                                        _nativeHeight,
                                        true );
            }
            else
            {
                Screen.SetResolution( _winWidth,
                                        _winHeighth,
                                        false );
            }
        }
        Options.Apply();
        _inShow = _inShow-1;
    }

    public void OnSliderChanged(Slider slider)
    {
        if( slider == soundVolume ) SoundManager.SoundVolume = slider.value;
        else
        if( slider == musicVolume ) SoundManager.MusicVolume = slider.value;
    }

    public void OnLanguageChanged(int itemId)
    {
        ELLanguage settingLang = (ELLanguage)itemId;
        LocalizationHelper.SetLanguage( settingLang );
        Options.Language = settingLang;

        // Removes the open list popup, which still shows its labels in the old language.
        Transform dropDownPanel = languageDropdown.transform.FindChild("Dropdown List");
        if(dropDownPanel != null)
        {
            Destroy(dropDownPanel.gameObject);
        }

        // The unit dropdown is refilled so its labels use the new language, and its selected index
        // is put back afterwards.
        int unitsId = unitsSystemDropdown.value;
        _fillUnitSystemDropdown();
        unitsSystemDropdown.value = unitsId;
    }

    public void OnUnitSystemChanged(int itemId)
    {
        Transform dropDownPanel = unitsSystemDropdown.transform.FindChild("Dropdown List");
        if(dropDownPanel != null)
        {
            Destroy(dropDownPanel.gameObject);
        }
    }

    /// <summary>
    /// When on, shows this tab's section, hides the other three, and records the tab index for the
    /// next Show.
    /// </summary>
    public void OnGraphicsToggled(bool on)
    {
        graphicsSection.SetActive(on);
        audioSection.SetActive(!on);
        miscSection.SetActive(!on);
		eventsSection.SetActive(!on);
        _initialTab = 0;
    }

    public void OnAudioToggled(bool on)
    {
        audioSection.SetActive(on);
        graphicsSection.SetActive(!on);
        miscSection.SetActive(!on);
		eventsSection.SetActive(!on);
        _initialTab = 1;
    }

	public void OnEventsToggled(bool on)
	{
		eventsSection.SetActive(on);
		miscSection.SetActive(!on);
		graphicsSection.SetActive(!on);
		audioSection.SetActive(!on);

		_initialTab = 2;
	}

    public void OnMiscToggled(bool on)
    {
        miscSection.SetActive(on);
        graphicsSection.SetActive(!on);
        audioSection.SetActive(!on);
		eventsSection.SetActive(!on);

        _initialTab = 3;
    }

    public void LocalizationChanged()
    {
        SetDialogLocalizedCaption("Game Settings".Localize(ELCategory.GameLogic));
    }

    [UsedImplicitly]
    private void OnDestroy()
    {
        LocalizationHelper.UnregisterLocalized(this);
    }
}
