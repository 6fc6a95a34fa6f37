using System;

/// <summary>
/// An item picked in the inspector, by its id (-1 for none).
/// </summary>
[Serializable]
public class ItemSelector
{
    public int itemID = -1;
}
