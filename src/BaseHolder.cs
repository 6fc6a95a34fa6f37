using UnityEngine;

/// <summary>
/// The component of an asset or scene object that holds its context.
/// </summary>
public class BaseHolder<TContext> : MonoBehaviour where TContext : BaseContext
{
    [SerializeField]
    private TContext context;

    public TContext Context
    {
        get { return context; }
    }
}
