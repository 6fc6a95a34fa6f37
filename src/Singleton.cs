/// <summary>
/// One shared instance of T: Init makes it, Fini drops it.
/// </summary>
public static class Singleton<T> where T : class, new()
{
    public static T instance { get; private set; }

    public static void Init()
    {
        if (instance == null)
        {
            instance = new T();
        }
    }

    public static void Fini()
    {
        instance = null;
    }
}
