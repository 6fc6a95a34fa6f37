using System;
using System.Collections.Generic;

/// <summary>
/// The base of the items' contexts: an item type of the item database, with its id, name, kind,
/// level and race (for store items), price, and whether items of it stack.
/// </summary>
[Serializable]
public class ItemContext : BaseContext
{
    public int itemTypeID = -1;
    public string name;
    public EItemType itemType;
    public EGameLevel level;
    public Person.ERace race;
    public bool isStoreItem;
    public bool stackable;
    public float price;

    /// <summary>
    /// The lines that describe an item of this type.
    /// </summary>
    public virtual List<ItemInfo> GetItemInfo(Item item)
    {
        var info = new List<ItemInfo> { new ItemInfo(name.Localize(ELCategory.Name), string.Empty, ItemInfo.Type.Caption) };
        info.Add(new ItemInfo("Level".Localize(ELCategory.UGUI), ((int)level + 1).ToString()));
        if (stackable)
        {
            info.Add(new ItemInfo("Count".Localize(ELCategory.UGUI), item.Count.ToString()));
        }
        info.Add(new ItemInfo("Price".Localize(ELCategory.UGUI), UIHelper.MoneyToString(price * item.Count)));
        return info;
    }
}
