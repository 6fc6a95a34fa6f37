using System;

/// <summary>
/// Reputation with each of the five factions, one value per faction.
/// </summary>
[Serializable]
public class Reputation
{
    public float[] values = new float[5];

    public Reputation()
    {
    }

    public Reputation(float v0, float v1, float v2, float v3, float v4)
    {
        values = new[] { v0, v1, v2, v3, v4 };
    }
}
