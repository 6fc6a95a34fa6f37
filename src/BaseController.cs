/// <summary>
/// The base of the controllers that tie a model, its view and its context together.
/// </summary>
public class BaseController<TModel, TView, TContext>
{
}
