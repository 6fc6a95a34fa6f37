/// <summary>
/// An offset from the player's game level.
/// </summary>
public enum EGameLevelOffset
{
    Minus1 = -1,
    None = 0,
    Plus1 = 1,
    Plus2 = 2,
    Plus3 = 3
}
