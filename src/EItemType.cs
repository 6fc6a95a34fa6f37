/// <summary>
/// The kinds of item.
/// </summary>
public enum EItemType
{
    RangeWeapon,
    Consumable,
    Quest,
    Goods,
    Carriage
}
