using System;

/// <summary>
/// A carriage's upgrades, one bit each.
/// </summary>
[Flags]
public enum ECarriageUpgrade
{
    Armor = 1 << 0,
    Capacity = 1 << 1,
    Weapon = 1 << 2
}
