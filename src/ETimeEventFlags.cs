using System;

/// <summary>
/// Time events, as flags.
/// </summary>
[Flags]
public enum ETimeEventFlags
{
    None = 0
}
