/// <summary>
/// The game's log. It forwards to Unity's console while logging is on; Init sets that.
/// </summary>
public static class Debug
{
    private static bool _enabled = true;

    public static void Init(bool enabled)
    {
        _enabled = enabled;
    }

    public static void Log(object message)
    {
        if (_enabled)
        {
            UnityEngine.Debug.Log(message);
        }
    }

    public static void LogWarning(object message)
    {
        if (_enabled)
        {
            UnityEngine.Debug.LogWarning(message);
        }
    }

    public static void LogError(object message)
    {
        if (_enabled)
        {
            UnityEngine.Debug.LogError(message);
        }
    }
}
