using System;
using System.Collections.Generic;

/// <summary>
/// An item of the game, by its id, of an item type of the item database, with its count of
/// pieces; its holder is whoever holds it now.
/// </summary>
[Serializable]
public class Item : IStackable
{
    public int id;
    public int baseTypeID;
    public int count = 1;

    [NonSerialized]
    private IItemHoldable _holder;

    public ItemContext Context
    {
        get { return ItemDataBase.GetItemContext(baseTypeID); }
    }

    public string Name
    {
        get { return Context.name; }
    }

    public IItemHoldable Holder
    {
        get { return _holder; }
        set { _holder = value; }
    }

    public int Count
    {
        get { return count; }
    }

    public int BaseTypeID
    {
        get { return baseTypeID; }
    }

    public List<ItemInfo> GetItemInfo()
    {
        return Context.GetItemInfo(this);
    }

    /// <summary>
    /// Takes count pieces off this item, as a new item of the same type.
    /// </summary>
    public IItemable Pop(int count)
    {
        this.count -= count;
        return Game.itemManager.CreateItem(baseTypeID, count);
    }
}
