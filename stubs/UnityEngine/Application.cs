// Stand-in for UnityEngine.Application: the log callback, Quit and OpenURL (printed and recorded;
// Quit never ends the process), and the persistent data folder, which the host may set.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>
        /// How many times Quit was called.
        /// </summary>
        public static int quitCount;

        public static readonly List<string> openedURLs = new List<string>();

        public static bool runInBackground;
        public static int targetFrameRate = -1;

        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "GamePersistentData");

        internal static void Log(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            if (logMessageReceived != null)
            {
                logMessageReceived(text, string.Empty, type);
            }
        }

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            quitCount++;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Application.OpenURL " + url);
            openedURLs.Add(url);
        }
    }
}
