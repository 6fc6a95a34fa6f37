using System;
using Newtonsoft.Json;

/// <summary>
/// A reference to an object of T by its guid; the object comes from the manager of T's objects.
/// References are equal when their guids are.
/// </summary>
[Serializable]
public class GuidRef<T> where T : class
{
    private static Func<GuidRef<T>, T> _resolve;

    public string strGuid;

    public GuidRef()
    {
    }

    public GuidRef(GuidRef<T> other)
    {
        strGuid = other.strGuid;
    }

    public GuidRef(string strGuid)
    {
        this.strGuid = strGuid;
    }

    [JsonIgnore]
    public string Id
    {
        get { return strGuid; }
    }

    /// <summary>
    /// The referenced object, or null when it is not there.
    /// </summary>
    [JsonIgnore]
    public T Obj
    {
        get { return _resolve == null ? null : _resolve(this); }
    }

    /// <summary>
    /// Makes the manager the one that the references of T are resolved by.
    /// </summary>
    public static void SetManager<TRef>(IObjManager<T, TRef> manager) where TRef : GuidRef<T>
    {
        _resolve = r => manager.Get((TRef)r);
    }

    public override bool Equals(object obj)
    {
        var other = obj as GuidRef<T>;
        return other != null && other.strGuid == strGuid;
    }

    public override int GetHashCode()
    {
        return strGuid == null ? 0 : strGuid.GetHashCode();
    }
}
