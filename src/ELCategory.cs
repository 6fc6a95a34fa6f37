/// <summary>
/// The categories of the localization table.
/// </summary>
public enum ELCategory
{
    GameLogic,
    Name,
    UGUI,
    PhysUnits,
    Quest
}
