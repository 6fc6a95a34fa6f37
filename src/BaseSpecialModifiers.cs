using UnityEngine;

/// <summary>
/// A settings asset: Context is loaded once from the holder of the asset at the subclass's DbPath.
/// </summary>
public abstract class BaseSpecialModifiers<TSelf, THolder, TContext>
    where TSelf : BaseSpecialModifiers<TSelf, THolder, TContext>, new()
    where THolder : BaseSpecialModifiersContextHolder<TContext>
    where TContext : BaseSpecialModifiersContext
{
    private static TContext _context;

    protected abstract string DbPath { get; }

    public static TContext Context
    {
        get
        {
            if (_context == null)
            {
                GameObject go = Preloader.LoadGameObject(new TSelf().DbPath);
                _context = go.GetComponent<THolder>().Context;
            }
            return _context;
        }
    }
}
