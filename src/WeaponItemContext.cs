using System;
using System.Collections.Generic;

/// <summary>
/// A weapon's item type: its damage, from the weapon's base and the shooter's skill.
/// </summary>
[Serializable]
public class WeaponItemContext : ItemContext
{
    public float damage;
    public float skillDamage;

    public override List<ItemInfo> GetItemInfo(Item item)
    {
        List<ItemInfo> info = base.GetItemInfo(item);
        info.Insert(1, ItemInfo.EmptyLine);
        info.Insert(2, new ItemInfo("Damage".Localize(ELCategory.UGUI), new AdvancedWeaponData
        {
            baseValue = damage.ToString(),
            skillValue = skillDamage.ToString(),
            totalValue = (damage + skillDamage).ToString()
        }));
        return info;
    }
}
