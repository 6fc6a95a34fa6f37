// Stand-in for UnityEngine.Debug and LogType: prints each message to the console and hands it to
// Application.logMessageReceived, as the Unity player log does.
namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Application.Log(LogType.Log, message);
        }

        public static void LogWarning(object message)
        {
            Application.Log(LogType.Warning, message);
        }

        public static void LogError(object message)
        {
            Application.Log(LogType.Error, message);
        }
    }
}
