using System.Collections.Generic;
using I2.Loc;

/// <summary>
/// The game's language: its texts come from the language's table in Resources (a key with no text
/// stays as it is), and everything registered hears of a change.
/// </summary>
public static class LocalizationHelper
{
    private const string TablePath = "Database/Localization/";

    /// <summary>
    /// The order the languages are offered in.
    /// </summary>
    public static readonly ELLanguage[] LanguageOrder = { ELLanguage.English, ELLanguage.German, ELLanguage.Russian, ELLanguage.Ukrainian };

    private static readonly List<ILocalized> Localized = new List<ILocalized>();
    private static ELLanguage _language = Options.Language;
    private static Dictionary<string, string> _texts;

    public static void RegisterLocalized(ILocalized localized)
    {
        if (!Localized.Contains(localized))
        {
            Localized.Add(localized);
        }
    }

    public static void UnregisterLocalized(ILocalized localized)
    {
        Localized.Remove(localized);
    }

    public static ELLanguage Language()
    {
        return _language;
    }

    public static void SetLanguage(ELLanguage language)
    {
        _language = language;
        _texts = null;
        LocalizationManager.CurrentLanguage = language.ToString();
        foreach (ILocalized localized in Localized.ToArray())
        {
            localized.LocalizationChanged();
        }
    }

    /// <summary>
    /// The localization key of a language's name.
    /// </summary>
    public static string LanguageName(ELLanguage language)
    {
        return language.ToString();
    }

    public static string Get(string key, ELCategory category)
    {
        if (_texts == null)
        {
            _texts = new Dictionary<string, string>();
            var table = Preloader.LoadGameObject(TablePath + _language, false);
            if (table != null)
            {
                foreach (LocalizationTable.Entry entry in table.GetComponent<LocalizationTable>().entries)
                {
                    _texts[entry.category + "/" + entry.key] = entry.text;
                }
            }
        }
        string text;
        return key != null && _texts.TryGetValue(category + "/" + key, out text) ? text : key;
    }
}
