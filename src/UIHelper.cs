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
