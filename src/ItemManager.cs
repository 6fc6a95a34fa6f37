using System;
using System.Collections.Generic;

/// <summary>
/// Every item of a game, by id.
/// </summary>
public class ItemManager
{
    [Serializable]
    public class Data
    {
        public List<Item> items = new List<Item>();
        public int nextId = 1;
    }

    private Data _data;

    public static Data GetInitData()
    {
        return new Data();
    }

    public void Load(Data data)
    {
        _data = data;
    }

    public Data GetSaveData()
    {
        return _data;
    }

    public Item ItemById(int id)
    {
        return _data.items.Find(i => i.id == id);
    }

    /// <summary>
    /// A new item of that type with count pieces (a consumable for a consumable type).
    /// </summary>
    public Item CreateItem(int typeId, int count)
    {
        ItemContext context = ItemDataBase.GetItemContext(typeId);
        Item item = context.itemType == EItemType.Consumable ? new ConsumableItem() : new Item();
        item.id = _data.nextId++;
        item.baseTypeID = typeId;
        item.count = count;
        _data.items.Add(item);
        return item;
    }
}
