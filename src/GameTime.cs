using UnityEngine;

/// <summary>
/// The game's clock: the frame's game time, which stops while the game is stopped.
/// </summary>
public class GameTime
{
    public static readonly GameTime time = new GameTime();

    public float DeltaTime
    {
        get { return Time.deltaTime; }
    }
}
