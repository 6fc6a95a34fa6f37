/// <summary>
/// Holds an item type's context on its asset.
/// </summary>
public class ItemHolder<TContext> : BaseHolder<TContext>, IItemHolder where TContext : ItemContext
{
    public ItemContext ItemContext
    {
        get { return Context; }
    }
}
