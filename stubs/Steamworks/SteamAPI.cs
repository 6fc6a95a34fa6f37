// Stand-in for Steamworks.NET's SteamAPI, SteamClient, Packsize and DllCheck: an in-memory Steam
// client that starts, runs the pending callbacks and shuts down.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamAPI
    {
        internal static bool running;
        internal static AppId_t runningApp;
        private static readonly Queue<Action> Pending = new Queue<Action>();

        /// <summary>
        /// The game was started through this client, so no relaunch is needed: the app id is the
        /// one running.
        /// </summary>
        public static bool RestartAppIfNecessary(AppId_t unOwnAppID)
        {
            runningApp = unOwnAppID;
            return false;
        }

        public static bool Init()
        {
            running = true;
            return true;
        }

        public static void Shutdown()
        {
            running = false;
            Pending.Clear();
            SteamUser.Sessions.Clear();
        }

        public static void RunCallbacks()
        {
            for (int n = Pending.Count; n > 0; n--)
            {
                Pending.Dequeue()();
            }
        }

        internal static void Post(Action callback)
        {
            Pending.Enqueue(callback);
        }
    }

    public static class SteamClient
    {
        internal static SteamAPIWarningMessageHook_t warningHook;

        public static void SetWarningMessageHook(SteamAPIWarningMessageHook_t pFunction)
        {
            warningHook = pFunction;
        }
    }

    public static class Packsize
    {
        public static bool Test()
        {
            return true;
        }
    }

    public static class DllCheck
    {
        public static bool Test()
        {
            return true;
        }
    }
}
