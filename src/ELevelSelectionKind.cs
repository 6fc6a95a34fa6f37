/// <summary>
/// How a tactical point's level is matched to the game's level.
/// </summary>
public enum ELevelSelectionKind
{
    ToNearest
}
