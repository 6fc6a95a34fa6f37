/// <summary>
/// The game's Steam achievements, by their Steam names.
/// </summary>
public enum EAchievement
{
    QUESTS_WIN_THE_GAME,
    QUESTS_FIRST_QUEST
}
