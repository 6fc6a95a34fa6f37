using System;

/// <summary>
/// The base of the items' contexts: the id and name of an item of the item database.
/// </summary>
[Serializable]
public class ItemContext : BaseContext
{
    public int itemID = -1;
    public string name;
}
