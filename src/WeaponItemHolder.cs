/// <summary>
/// Holds a weapon's item type.
/// </summary>
public class WeaponItemHolder : ItemHolder<WeaponItemContext>
{
}
