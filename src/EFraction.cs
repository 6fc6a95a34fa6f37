/// <summary>
/// The factions of the world map.
/// </summary>
public enum EFraction
{
    Civilian,
    Indian,
    Bandit,
    Union,
    Confederate
}
