/// <summary>
/// Whether a world-map NPC area's character attacks.
/// </summary>
public enum EAreaAggressiveType
{
    NotAggressive,
    Aggressive
}
