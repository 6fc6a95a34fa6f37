// Stand-in for UnityEngine.CrashLog.CrashReporting, Unity's crash report service: Init records the
// project, version and user that reports would carry; nothing is sent.
namespace UnityEngine.CrashLog
{
    public static class CrashReporting
    {
        public static string projectId;
        public static string version;
        public static string userId;

        public static void Init(string crashReportingProjectId, string appVersion, string user)
        {
            projectId = crashReportingProjectId;
            version = appVersion;
            userId = user;
        }
    }
}
