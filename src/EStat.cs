/// <summary>
/// The game's Steam stats, by their Steam names.
/// </summary>
public enum EStat
{
    QUESTS_COMPLETED
}
