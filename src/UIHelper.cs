using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's UI helpers.
/// </summary>
public static class UIHelper
{
    private const float LineHeight = 20;

    /// <summary>
    /// The colour of highlighted text.
    /// </summary>
    public static readonly Color ClrHighlight = new Color(1, 0.8f, 0.2f);

    /// <summary>
    /// The colour of highlighted text on a light page, as rich text's hex.
    /// </summary>
    public const string ClrHighlightDarkHex = "#7A5200";

    /// <summary>
    /// The width of the debug lines that DrawLine draws.
    /// </summary>
    public static float CurrentWidth = 100;

    public static bool IsMetricSystem
    {
        get { return Options.UnitsSystem == EUnitsSystem.Metric; }
    }

    /// <summary>
    /// A colour from 0-255 channels.
    /// </summary>
    public static Color GetColor(int r, int g, int b, int a)
    {
        return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
    }

    /// <summary>
    /// Money as text: rounded to whole dollars or with cents, with its sign, with the dollar sign.
    /// </summary>
    public static string MoneyToString(float money, bool round = false, bool withSign = false, bool withCurrency = true)
    {
        string text = Mathf.Abs(money).ToString(round ? "N0" : "N2", CultureInfo.InvariantCulture);
        string sign = money < 0 && text.Any(c => c > '0' && c <= '9') ? "-" : withSign ? "+" : string.Empty;
        return sign + (withCurrency ? "$" : string.Empty) + text;
    }

    /// <summary>
    /// A number with its sign, e.g. "+12.5" or "-3".
    /// </summary>
    public static string NumberWithSignToString(float value)
    {
        return (value > 0 ? "+" : string.Empty) + value.ToString("0.#", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Days as whole days and hours, e.g. "2 d 6 h", with at most parts parts.
    /// </summary>
    public static string DaysHoursToString(float days, int parts)
    {
        int hours = (int)Math.Round(Math.Abs(days) * 24);
        var text = new List<string>();
        if (hours >= 24)
        {
            text.Add(hours / 24 + " " + "d".Localize(ELCategory.PhysUnits));
        }
        if (hours % 24 != 0 || text.Count == 0)
        {
            text.Add(hours % 24 + " " + "h".Localize(ELCategory.PhysUnits));
        }
        return (days < 0 ? "-" : string.Empty) + string.Join(" ", text.Take(parts));
    }

    public static string IntPercentToString(int percent)
    {
        return percent + "%";
    }

    /// <summary>
    /// A rate as a percent, e.g. 0.25 as "25%".
    /// </summary>
    public static string PercentToString(float rate)
    {
        return IntPercentToString((int)Math.Round(rate * 100));
    }

    /// <summary>
    /// A person's name as the player reads it: localized, with underscores as spaces.
    /// </summary>
    public static string LocalizedPersonName(string name)
    {
        return name.Localize(ELCategory.Name).Replace('_', ' ');
    }

    public static void AlignmentLeft()
    {
        GUI.skin.label.alignment = TextAnchor.MiddleLeft;
    }

    /// <summary>
    /// Draws a debug line of text at pos, CurrentWidth wide.
    /// </summary>
    public static void DrawLine(ref Rect pos, string text)
    {
        pos.width = CurrentWidth;
        pos.height = LineHeight;
        GUI.Label(pos, text);
    }
}
