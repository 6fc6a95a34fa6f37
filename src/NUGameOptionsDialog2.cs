/*
 * Settings dialog with graphics, audio and misc controls that previews most changes live, then
 * either commits or rolls them back. Show copies the sound and option values into the _save fields
 * and loads them into the controls under the _inShow counter, which keeps the change handlers from
 * acting on those assignments. The handlers push changes to SoundManager, Screen, Options and the
 * high-resolution texture setting immediately. OK applies and saves Options, while Cancel or
 * closing reverts to the copied values, and both report the result once through CallBackResult.
 * The language dropdown lists languages in LocalizationHelper.LanguageOrder, so its index is
 * translated through that array in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;


public class NUGameOptionsDialog2 : NUDialog<NUGameOptionsDialog2>, ILocalized
{
    [Header("Tabs")]
    public GameObject graphicsSection;
    public GameObject audioSection;
	public GameObject miscSection;
	public GameObject eventsSection;
    
	[Header("Graphics Tab")]
	public Toggle hiRestextures;
    public Toggle hardwareShadows;
    public Toggle fullScreen;
    public CanvasGroup resolutions;
	public Toggle[] resToggles;

    [Header("Audio Tab")]
    public Toggle soundOn;
    public Slider soundVolume;
    public Toggle musicOn;
    public Slider musicVolume;

	[Header("Misc Tab")]
    public Dropdown languageDropdown;
    public Dropdown unitsSystemDropdown;
    public Toggle screenBorderAutoScrolling;
	public Toggle automaticallyBuyCoal;
	public Toggle runInBackground;
	public Toggle showMonthlyReport;

    #region Common Variables
    /// <summary>
    /// Re-entrancy counter; while it is above zero, OnToggleChanged returns without acting.
    /// </summary>
    int _inShow;
    #endregion

    #region Video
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
        // Item i shows the language at LanguageOrder[i], so dropdown indices are positions in that
        // array, not ELLanguage values.
        for( int i = 0 ; i < LocalizationHelper.LanguageOrder.Length ; i++ )
        {
            // convert language id into string key for localization
            string localizationName = LocalizationHelper.LanguageName(LocalizationHelper.LanguageOrder[i]);
            languages.Add(new Dropdown.OptionData(localizationName.Localize(ELCategory.Name)));
        }
        languageDropdown.options = languages;

        _fillUnitSystemDropdown();
        LocalizationHelper.RegisterLocalized(this);
    }

    public void Update()
    {
        // Keeps the full-screen toggle matched to a screen mode changed elsewhere, with _inShow
        // raised so the toggle callback does not resize the screen.
        if( _inShow == 0 && Screen.fullScreen != fullScreen.isOn )
        {
            _inShow++;
            fullScreen.isOn = Screen.fullScreen;
            _inShow--;
        }
    }

    void _fillUnitSystemDropdown()
    {
        List<Dropdown.OptionData> unitSystems = new List<Dropdown.OptionData>();
        // Unit items follow enum order, so Apply casts the dropdown index straight to EUnitsSystem
        // and Show casts it back.
        for (int id = 0; id < Enum.GetValues(typeof(EUnitsSystem)).Length; id++)
        {
            string sID = ((EUnitsSystem)id).ToString();
            unitSystems.Add(new Dropdown.OptionData(sID.Localize(ELCategory.Name)));
        }
        unitsSystemDropdown.options = unitSystems;
    }

    public void Show(int startingTab = -1)
    {
        _inShow++;

        SetDialogLocalizedCaption("Game Settings".Localize(ELCategory.GameLogic));

        soundOn.isOn = _saveSoundOn = SoundManager.SoundOn;
        soundVolume.value = _saveSoundVolume = SoundManager.SoundVolume;
        soundVolume.interactable = soundOn.isOn;
        musicOn.isOn = _saveMusicOn = SoundManager.MusicOn;
        musicVolume.value = _saveMusicVolume = SoundManager.MusicVolume;
        musicVolume.interactable = musicOn.isOn;

        hiRestextures.isOn = Game.UseHiResTextures;
        // Reflects the current texture setting but is locked when Game reports it cannot be used.
        // Changes go straight to Game and are not among the values Show captures.
        hiRestextures.interactable = Game.CanUseHiResTextures;

        hardwareShadows.isOn = _saveShadows = Options.UseRealtimeShadows;
        fullScreen.isOn = _saveFullScreen = Options.FullScreen;
        runInBackground.isOn = _saveRunInBackground = Options.RunInBackground;

        _saveLanguage = Options.Language;
        _saveUnitsSystem = Options.UnitsSystem;
        screenBorderAutoScrolling.isOn = Options.ScreenBorderAutoScrolling;
		automaticallyBuyCoal.isOn = Options.AutomaticallyBuyCoal;
		showMonthlyReport.isOn = Options.ShowMonthlyReport;

        // Native size comes from the last entry of Screen.resolutions; in full screen the windowed
        // size defaults to it.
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

        // Language options are stored in supported languages order, while the menu shows them
        // in display order. Those two orders must be synchronized.
        languageDropdown.value = LocalizationHelper.LanguageOrder.ToList().IndexOf(_saveLanguage);

        unitsSystemDropdown.value = (int)_saveUnitsSystem;

        _inShow--;

        base.Show();
    }

    /// <summary>
    /// Copies the controls into SoundManager and Options and applies them; language was already
    /// stored by OnLanguageChanged.
    /// </summary>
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

    /// <summary>
    /// Restores what Show captured, including the language that OnLanguageChanged may have switched
    /// live.
    /// </summary>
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
		// The callback is cleared after it runs, so a result is reported only once.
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
		// Closing by other means is treated like Cancel: values are reverted and false is
		// reported.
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
        // Skips callbacks raised by the dialog's own control updates, and raises the counter so
        // the side effects below cannot re-enter.
        if (_inShow > 0)
            return;

        _inShow++;
        if( toggle == soundOn )     SoundManager.SoundOn = toggle.isOn;
        else
        if( toggle == musicOn )     SoundManager.MusicOn = toggle.isOn;
        else
        if( toggle == hiRestextures )   Game.UseHiResTextures = toggle.isOn;
        else
        if( toggle == fullScreen )
        {
            // Saves the window size before going full screen, so switching back restores it
            // instead of the native size.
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
        _inShow--;
    }

    public void OnSliderChanged(Slider slider)
    {
        if( slider == soundVolume ) SoundManager.SoundVolume = slider.value;
        else
        if( slider == musicVolume ) SoundManager.MusicVolume = slider.value;
    }

    public void OnLanguageChanged(int itemId)
    {
        // Language options are stored in supported languages order, while the menu shows them
        // in display order. Those two orders must be synchronized.
        ELLanguage settingLang = LocalizationHelper.LanguageOrder[languageDropdown.value];
        LocalizationHelper.SetLanguage( settingLang );
        ELLanguage oldLang = Options.Language;
        Options.Language = settingLang;
        // A statistics event is sent only when the pick changes the stored language, so choosing
        // the current one again sends nothing.
        if (oldLang != Options.Language)
        {
            Game.statisticManager.SendEvent(EStatKey.Language, settingLang.ToString());
        }

        // Removes the open list popup, whose labels are still in the old language.
        Transform dropDownPanel = languageDropdown.transform.FindChild("Dropdown List");
        if(dropDownPanel != null)
        {
            Destroy(dropDownPanel.gameObject);
        }

        // Refills the unit dropdown in the new language and puts back its previous selection.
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
