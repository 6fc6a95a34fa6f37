using System;

/// <summary>
/// A random whole number between min and max.
/// </summary>
[Serializable]
public class OptIntParam
{
    public int min;
    public int max;
}
