using System;

/// <summary>
/// An item that is used up when used.
/// </summary>
[Serializable]
public class ConsumableItem : Item, IConsumable
{
}
