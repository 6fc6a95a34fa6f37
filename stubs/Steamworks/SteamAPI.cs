// Stand-in for Steamworks.NET's SteamAPI, SteamClient, Packsize and DllCheck: an in-memory Steam
// client that starts, hands completed calls' results to their CallResults, and shuts down.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamAPI
    {
        internal static AppId_t runningApp;
        private static ulong _lastCall;
        private static readonly Dictionary<ulong, KeyValuePair<object, bool>> Completed = new Dictionary<ulong, KeyValuePair<object, bool>>();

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
            return true;
        }

        public static void Shutdown()
        {
            Completed.Clear();
            SteamUser.Sessions.Clear();
        }

        /// <summary>
        /// Hands each completed call's result to the CallResult waiting for it.
        /// </summary>
        public static void RunCallbacks()
        {
            foreach (ICallResult callResult in CallResults.Waiting.ToArray())
            {
                KeyValuePair<object, bool> result;
                if (Completed.TryGetValue(callResult.Call.m_SteamAPICall, out result))
                {
                    Completed.Remove(callResult.Call.m_SteamAPICall);
                    callResult.Dispatch(result.Key, result.Value);
                }
            }
        }

        /// <summary>
        /// A call whose result is ready: the handle that its CallResult waits on.
        /// </summary>
        internal static SteamAPICall_t Complete(object result, bool ioFailure)
        {
            var call = new SteamAPICall_t(++_lastCall);
            Completed[call.m_SteamAPICall] = new KeyValuePair<object, bool>(result, ioFailure);
            return call;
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
