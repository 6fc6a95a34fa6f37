/// <summary>
/// The keys of the game's statistics events.
/// </summary>
public enum EStatKey
{
    Language
}
