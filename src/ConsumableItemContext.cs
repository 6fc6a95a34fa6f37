using System;
using System.Collections.Generic;

/// <summary>
/// A consumable's item type: the health it gives back.
/// </summary>
[Serializable]
public class ConsumableItemContext : ItemContext
{
    public float health;

    public override List<ItemInfo> GetItemInfo(Item item)
    {
        List<ItemInfo> info = base.GetItemInfo(item);
        info.Add(new ItemInfo("Health".Localize(ELCategory.UGUI), "+" + health));
        return info;
    }
}
