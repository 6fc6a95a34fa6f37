/// <summary>
/// The game's string extensions.
/// </summary>
public static class StringExtensions
{
    /// <summary>
    /// The text of this key in the current language.
    /// </summary>
    public static string Localize(this string key, ELCategory category = ELCategory.GameLogic)
    {
        return LocalizationHelper.Get(key, category);
    }
}
