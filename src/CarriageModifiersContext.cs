using System;

/// <summary>
/// The modifier that a quest gives a carriage: the rate of its health to its full health.
/// </summary>
[Serializable]
public class CarriageModifiersContext : BaseContext
{
    public float healthRate = 1;

    /// <summary>
    /// The rate as a percentage, e.g. "Health 50%".
    /// </summary>
    public override string ToString()
    {
        return "Health " + (int)Math.Round(healthRate * 100) + "%";
    }
}
