using UnityEngine;

/// <summary>
/// The player's options, kept in PlayerPrefs.
/// </summary>
public static class Options
{
    public static float GetFloat(string key, float defaultValue)
    {
        return PlayerPrefs.GetFloat(key, defaultValue);
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public static bool GetBool(string key, bool defaultValue)
    {
        // Booleans are stored as ints: 0 is false, any other value true.
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    /// <summary>
    /// Read-only here: no setter writes this key.
    /// </summary>
    public static bool UISoundEnable
    {
        get { return GetBool("UISoundEnable", true); }
    }

    public static bool UseRealtimeShadows
    {
        // With no stored choice, the default follows the special modifiers' hardware-shadow
        // setting.
        get { return GetBool("UseRealtimeShadows", SpecialModifiers.Context.useHardwareShadows); }
        set { SetBool("UseRealtimeShadows", value); }
    }

    public static bool FullScreen
    {
        get { return GetBool("FullScreen", true); }
        set { SetBool("FullScreen", value); }
    }

    public static bool RunInBackground
    {
        get { return GetBool("RunInBackground", false); }
        set { SetBool("RunInBackground", value); }
    }

    public static ELLanguage Language
    {
        // Stored as the enum's int, so changing the enum's numbers changes what saved options read
        // as.
        get { return (ELLanguage)PlayerPrefs.GetInt("Language", (int)ELLanguage.English); }
        set { PlayerPrefs.SetInt("Language", (int)value); }
    }

    public static EUnitsSystem UnitsSystem
    {
        get { return (EUnitsSystem)PlayerPrefs.GetInt("UnitsSystem", (int)EUnitsSystem.Imperial); }
        set { PlayerPrefs.SetInt("UnitsSystem", (int)value); }
    }

    public static bool ScreenBorderAutoScrolling
    {
        get { return GetBool("ScreenBorderAutoScrolling", true); }
        set { SetBool("ScreenBorderAutoScrolling", value); }
    }

    public static bool AutomaticallyBuyCoal
    {
        get { return GetBool("AutomaticallyBuyCoal", true); }
        set { SetBool("AutomaticallyBuyCoal", value); }
    }

    public static bool ShowMonthlyReport
    {
        get { return GetBool("ShowMonthlyReport", true); }
        set { SetBool("ShowMonthlyReport", value); }
    }

    public static bool QuestPanelShown
    {
        get { return GetBool("QuestPanelShown", true); }
        set { SetBool("QuestPanelShown", value); }
    }

    public static bool EventPanelShown
    {
        get { return GetBool("EventPanelShown", false); }
        set { SetBool("EventPanelShown", value); }
    }

    /// <summary>
    /// The guid of the game being played.
    /// </summary>
    public static string CurrentGameGuid
    {
        // Null while no guid has been stored.
        get { return PlayerPrefs.GetString("CurrentGameGuid", null); }
        set { PlayerPrefs.SetString("CurrentGameGuid", value); }
    }

    /// <summary>
    /// Puts the options into effect: running in the background, the shadows and the hi-res
    /// textures.
    /// </summary>
    public static void Apply()
    {
        Application.runInBackground = RunInBackground;
        QualitySettings.shadows = UseRealtimeShadows ? ShadowQuality.All : ShadowQuality.Disable;
        // A limit of 1 drops to half-resolution textures; 0 keeps them full.
        QualitySettings.masterTextureLimit = Game.UseHiResTextures ? 0 : 1;
    }

    public static void Save()
    {
        // Writes the prefs to disk; the setters alone are not written until Unity saves them.
        PlayerPrefs.Save();
    }
}
