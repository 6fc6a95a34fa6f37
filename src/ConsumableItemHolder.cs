/// <summary>
/// Holds a consumable's item type.
/// </summary>
public class ConsumableItemHolder : ItemHolder<ConsumableItemContext>
{
}
