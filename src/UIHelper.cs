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
