/// <summary>
/// The game's levels of difficulty, from the easiest.
/// </summary>
public enum EGameLevel
{
    L1,
    L2,
    L3,
    L4,
    L5,
    L6,
    L7,
    L8,
    L9,
    L10
}
