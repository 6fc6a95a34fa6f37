using System;
using System.Collections.Generic;

/// <summary>
/// A store of items (by their ids), such as the hero's chest or a character's inventory, with its
/// current item and whoever uses its items.
/// </summary>
[Serializable]
public class ItemStorage : IItemHoldable
{
    public List<int> items = new List<int>();
    public int currentItemId = -1;

    [NonSerialized]
    private IItemInteractor _interactor;

    public IItemInteractor Interactor
    {
        get { return _interactor; }
        set { _interactor = value; }
    }

    public IItemable Current
    {
        get { return currentItemId == -1 ? null : Game.itemManager.ItemById(currentItemId); }
    }

    public List<int> Items
    {
        get { return items; }
    }

    public void SetCurrent(IItemable item)
    {
        currentItemId = item == null ? -1 : ((Item)item).id;
    }

    /// <summary>
    /// The item is held here, and so in the game (again, when it was taken out of another holder).
    /// </summary>
    public void AddItem(IItemable item)
    {
        items.Add(((Item)item).id);
        item.Holder = this;
        Game.itemManager.Keep((Item)item);
    }

    /// <summary>
    /// Takes count pieces of the item out, which are gone from the game (all of it for -1 or its
    /// whole count); false when the item is not here.
    /// </summary>
    public bool RemoveItem(IItemable item, int count, bool aForce)
    {
        var it = (Item)item;
        if (!items.Contains(it.id))
        {
            return false;
        }
        if (count >= 0 && count < it.Count)
        {
            it.count -= count;
            return true;
        }
        items.Remove(it.id);
        if (currentItemId == it.id)
        {
            currentItemId = -1;
        }
        it.Holder = null;
        Game.itemManager.Forget(it);
        return true;
    }

    /// <summary>
    /// Tells its items, after a load, that they are held here.
    /// </summary>
    public void Link()
    {
        foreach (int itemId in items)
        {
            Game.itemManager.ItemById(itemId).Holder = this;
        }
    }
}
