using NUnit.Framework;

/// <summary>
/// The base of fixtures that may need the game: with IsInitGame set, SetupTest makes it as the game
/// does (Game.Create). FinalizeTest puts back the game's random, which a test may replace.
/// </summary>
public class BaseTest
{
    private BaseRandom _random;

    protected bool IsInitGame { get; set; }

    [SetUp]
    public virtual void SetupTest()
    {
        _random = GameRandom.random;
        if (IsInitGame)
        {
            Game.Create();
        }
    }

    [TearDown]
    public virtual void FinalizeTest()
    {
        GameRandom.random = _random;
    }
}
