using System;

/// <summary>
/// A random number between min and max.
/// </summary>
[Serializable]
public class OptFloatParam
{
    public float min;
    public float max;
}
