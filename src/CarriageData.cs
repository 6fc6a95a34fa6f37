using System;

/// <summary>
/// The data of one carriage as a depot keeps it: its item type, its health and its modifier.
/// </summary>
[Serializable]
public class CarriageData
{
    public int itemTypeID = -1;
    public float health;
    public CarriageModifiersContext modifiersContext;
}
