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
        /// <summary>
        /// The items (ids) on the player's platform in each town, by the town's node.
        /// </summary>
        public Dictionary<int, List<int>> platforms = new Dictionary<int, List<int>>();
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

    /// <summary>
    /// The item is in the game: held by a holder, it is kept again after it was taken out of
    /// another.
    /// </summary>
    public void Keep(Item item)
    {
        if (!_data.items.Contains(item))
        {
            _data.items.Add(item);
        }
    }

    /// <summary>
    /// The item is gone from the game.
    /// </summary>
    public void Forget(Item item)
    {
        _data.items.Remove(item);
    }

    /// <summary>
    /// The items (ids) on the player's platform in the town of that node.
    /// </summary>
    public List<int> Platform(int townId)
    {
        List<int> platform;
        if (!_data.platforms.TryGetValue(townId, out platform))
        {
            _data.platforms[townId] = platform = new List<int>();
        }
        return platform;
    }

    /// <summary>
    /// That many new crates of the goods (items of the goods' item type); gives their ids.
    /// </summary>
    public List<int> CreateGoods(EEconomyGoodsType type, int quantity)
    {
        var ids = new List<int>();
        EconomyItemContext context = SpecialModifiersEconomy.Context.GetEconomyItemContext(type);
        for (int i = 0; context != null && i < quantity; i++)
        {
            ids.Add(CreateItem(context.itemTypeID, 1).id);
        }
        return ids;
    }

    /// <summary>
    /// Takes up to quantity crates of the goods out of the list; gives how many.
    /// </summary>
    public int RemoveGoods(List<int> ids, EEconomyGoodsType type, int quantity)
    {
        EconomyItemContext context = SpecialModifiersEconomy.Context.GetEconomyItemContext(type);
        int removed = 0;
        foreach (int id in ids.ToArray())
        {
            if (removed < quantity && context != null && ItemById(id).BaseTypeID == context.itemTypeID)
            {
                ids.Remove(id);
                _data.items.RemoveAll(i => i.id == id);
                removed++;
            }
        }
        return removed;
    }

    /// <summary>
    /// Takes crates of the goods off the player's platform in the town: as many as the negative
    /// quantity says.
    /// </summary>
    public void RemoveEconomyItemsFromTownPlatform(EEconomyGoodsType type, int quantity, int townId)
    {
        RemoveGoods(Platform(townId), type, -quantity);
    }

    /// <summary>
    /// New quest items of that type for the hero: in the hero's chest on the train, or on the
    /// player's platform when at a station; gives their ids.
    /// </summary>
    public List<int> AddQuestItem(int typeId, int count, bool atStation)
    {
        var ids = new List<int>();
        if (ItemDataBase.GetItemContext(typeId) == null || count <= 0)
        {
            return ids;
        }
        Item item = CreateItem(typeId, count);
        ids.Add(item.id);
        WorldMapTown town = Game.wmNodeManager.CurrentTown;
        if (atStation && town != null)
        {
            Platform(town.ParentId).Add(item.id);
        }
        else
        {
            Game.player.HeroChest.AddItem(item);
        }
        return ids;
    }

    /// <summary>
    /// Takes up to count pieces of that item type out of the hero's chest; gives how many.
    /// </summary>
    public int RemoveQuestItem(int typeId, int count)
    {
        int removed = 0;
        ItemStorage chest = Game.player.HeroChest;
        foreach (int id in chest.Items.ToArray())
        {
            Item item = ItemById(id);
            if (removed == count || item.BaseTypeID != typeId)
            {
                continue;
            }
            int take = Math.Min(item.Count, count - removed);
            chest.RemoveItem(item, take, false);
            removed += take;
        }
        return removed;
    }
}
