/// <summary>
/// The game's random generator; Game.random is the same one.
/// </summary>
public static class GameRandom
{
    public static BaseRandom random = new BaseRandom();
}
