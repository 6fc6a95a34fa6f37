/// <summary>
/// The kinds of save: the player's own, the autosave of the current game, the quick save, and the
/// one made on leaving to the menu or on a crash.
/// </summary>
public enum ESaveType
{
    User,
    Current,
    Quick,
    MenuAndCrash
}
