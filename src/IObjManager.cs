/// <summary>
/// The manager of the objects of T, which gives the object a reference names.
/// </summary>
public interface IObjManager<T, TRef> where T : class where TRef : GuidRef<T>
{
    T Get(TRef guidRef);
}
