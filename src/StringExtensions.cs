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

    /// <summary>
    /// The text in the colour of that hex code ("#rrggbb"), as rich text.
    /// </summary>
    public static string SetColor(this string text, string hex)
    {
        return "<color=" + hex + ">" + text + "</color>";
    }

    /// <summary>
    /// Replaces every key by the value; where the key starts a sentence, the value starts with a
    /// capital letter.
    /// </summary>
    public static string SmartReplace(this string text, string key, string value)
    {
        var result = new System.Text.StringBuilder();
        int from = 0;
        for (int at = text.IndexOf(key, System.StringComparison.Ordinal); at != -1; at = text.IndexOf(key, from, System.StringComparison.Ordinal))
        {
            result.Append(text, from, at - from);
            string before = text.Substring(0, at).TrimEnd();
            bool sentenceStart = before.Length == 0 || before.EndsWith(".") || before.EndsWith("!") || before.EndsWith("?");
            result.Append(sentenceStart && value.Length > 0 ? char.ToUpper(value[0]) + value.Substring(1) : value);
            from = at + key.Length;
        }
        return result.Append(text, from, text.Length - from).ToString();
    }
}
