using UnityEngine;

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

    /// <summary>
    /// The text in that colour, as rich text.
    /// </summary>
    public static string SetColor(this string text, Color color)
    {
        return "<color=#" + Hex(color.r) + Hex(color.g) + Hex(color.b) + Hex(color.a) + ">" + text + "</color>";
    }

    private static string Hex(float channel)
    {
        return ((int)Mathf.Clamp(channel * 255 + 0.5f, 0, 255)).ToString("X2");
    }
}
