using System;

/// <summary>
/// The content a thing belongs to: the base game or a DLC.
/// </summary>
[Flags]
public enum EGameContentFlags
{
    Base = 1,
    Dlc1 = 2
}
