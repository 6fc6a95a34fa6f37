using UnityEngine;

/// <summary>
/// The component of a settings asset that holds its context.
/// </summary>
public class BaseSpecialModifiersContextHolder<TContext> : MonoBehaviour where TContext : BaseSpecialModifiersContext
{
    [SerializeField]
    private TContext context;

    public TContext Context
    {
        get { return context; }
    }
}
