// Stand-in for Steamworks.NET's SteamUser, SteamUtils, SteamFriends and SteamApps: the logged-on
// user of the in-memory client. The licence check always refuses (no licence server is reached),
// and no DLC is installed unless a test's own call adds it to installedDlcs.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamUser
    {
        private static readonly CSteamID User = new CSteamID(76561197960287930UL);
        private static readonly Dictionary<uint, byte[]> Tickets = new Dictionary<uint, byte[]>();
        internal static readonly HashSet<ulong> Sessions = new HashSet<ulong>();
        private static readonly Random Rnd = new Random();

        public static CSteamID GetSteamID()
        {
            return User;
        }

        public static HAuthTicket GetAuthSessionTicket(byte[] pTicket, int cbMaxTicket, out uint pcbTicket)
        {
            var ticket = new byte[Math.Min(cbMaxTicket, 240)];
            Rnd.NextBytes(ticket);
            Array.Copy(ticket, pTicket, ticket.Length);
            pcbTicket = (uint)ticket.Length;
            var handle = new HAuthTicket((uint)Tickets.Count + 1);
            Tickets[handle.m_HAuthTicket] = ticket;
            return handle;
        }

        /// <summary>
        /// Accepts a ticket this client issued, once per user: a second session for the same user
        /// is a duplicate request.
        /// </summary>
        public static EBeginAuthSessionResult BeginAuthSession(byte[] pAuthTicket, int cbAuthTicket, CSteamID steamID)
        {
            bool issued = false;
            foreach (byte[] ticket in Tickets.Values)
            {
                issued |= ticket.Length == cbAuthTicket && new ArraySegment<byte>(pAuthTicket, 0, cbAuthTicket).AsSpan().SequenceEqual(ticket);
            }
            if (!issued)
            {
                return EBeginAuthSessionResult.k_EBeginAuthSessionResultInvalidTicket;
            }
            return Sessions.Add(steamID.m_SteamID)
                ? EBeginAuthSessionResult.k_EBeginAuthSessionResultOK
                : EBeginAuthSessionResult.k_EBeginAuthSessionResultDuplicateRequest;
        }

        public static EUserHasLicenseForAppResult UserHasLicenseForApp(CSteamID steamID, AppId_t appID)
        {
            return EUserHasLicenseForAppResult.k_EUserHasLicenseResultDoesNotHaveLicense;
        }
    }

    public static class SteamUtils
    {
        public static AppId_t GetAppID()
        {
            return SteamAPI.runningApp;
        }
    }

    public static class SteamFriends
    {
        public static string personaName = "Player";

        /// <summary>
        /// The persona names of the other users this client knows, and the nicknames that the
        /// user gave some of them.
        /// </summary>
        internal static readonly Dictionary<ulong, string> personaNames = new Dictionary<ulong, string>();
        public static readonly Dictionary<ulong, string> nicknames = new Dictionary<ulong, string>();

        public static string GetPersonaName()
        {
            return personaName;
        }

        public static string GetFriendPersonaName(CSteamID steamIDFriend)
        {
            string name;
            return steamIDFriend.m_SteamID == SteamUser.GetSteamID().m_SteamID ? personaName
                : personaNames.TryGetValue(steamIDFriend.m_SteamID, out name) ? name : "[unknown]";
        }

        public static string GetPlayerNickname(CSteamID steamIDPlayer)
        {
            string name;
            return nicknames.TryGetValue(steamIDPlayer.m_SteamID, out name) ? name : null;
        }
    }

    public static class SteamApps
    {
        public static readonly HashSet<uint> installedDlcs = new HashSet<uint>();

        public static bool BIsDlcInstalled(AppId_t appID)
        {
            return installedDlcs.Contains(appID.m_AppId);
        }
    }
}
