using UnityEngine;

/// <summary>
/// The keys that work everywhere in the game: the escape key closes the topmost dialog.
/// </summary>
public static class GameKeysHandler
{
    public static void HandleKeys(Event e)
    {
        if (e == null || e.type != EventType.KeyUp || e.keyCode != SpecialModifiersGUI.Context.escapeButton || !NUDimmer.Activated())
        {
            return;
        }
        NUDialogBase top = NUDimmer.Top();
        if (top != null)
        {
            top.OnCloseAction();
        }
    }
}
