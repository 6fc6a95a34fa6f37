/// <summary>
/// The holder of an item type's context on its asset.
/// </summary>
public interface IItemHolder
{
    ItemContext ItemContext { get; }
}
