/// <summary>
/// Holds the item of a kind of goods.
/// </summary>
public class EconomyItemHolder : ItemHolder<EconomyItemContext>
{
}
