using UnityEngine;

/// <summary>
/// Makes the models of one kind from their contexts; a URI is the path of an asset in Resources
/// whose root holds the context (THolder). Instance is the one factory of the kind.
/// </summary>
public abstract class BaseFactory<TModel, TView, TController, TContext, THolder, TFactory>
    where TContext : BaseContext
    where THolder : BaseHolder<TContext>
    where TFactory : BaseFactory<TModel, TView, TController, TContext, THolder, TFactory>, new()
{
    private static TFactory _instance;

    public static TFactory Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TFactory();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The context of the asset at uri, or null (logged) when there is no such asset or holder.
    /// </summary>
    public TContext GetContextFromUri(string uri)
    {
        GameObject go = Preloader.LoadGameObject(uri);
        if (go == null)
        {
            return null;
        }
        THolder holder = go.GetComponent<THolder>();
        if (holder == null)
        {
            Debug.LogError("No " + typeof(THolder).Name + " on " + uri);
            return null;
        }
        return holder.Context;
    }

    /// <summary>
    /// A new model made from the context of the asset at uri, or null when it has none.
    /// </summary>
    public TModel CreateModelFromUri(string uri)
    {
        TContext context = GetContextFromUri(uri);
        return context == null ? default(TModel) : CreateModel(context);
    }

    protected abstract TModel CreateModel(TContext context);
}
