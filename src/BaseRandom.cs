using System;

/// <summary>
/// The game's random numbers.
/// </summary>
public class BaseRandom
{
    private readonly Random _random;

    public BaseRandom() : this(Environment.TickCount)
    {
    }

    public BaseRandom(int seed)
    {
        _random = new Random(seed);
    }

    /// <summary>
    /// A float in [0, 1).
    /// </summary>
    public virtual float Value
    {
        get { return (float)_random.NextDouble(); }
    }

    /// <summary>
    /// An int in [min, max), or min when max is not above it.
    /// </summary>
    public virtual int Range(int min, int max)
    {
        return max <= min ? min : _random.Next(min, max);
    }
}
