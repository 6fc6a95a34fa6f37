// Stand-in for Steamworks.NET's SteamUserStats: leaderboards kept in memory, ranked by their sort
// method, with the user's achievements and stats. Other players' entries are those that a test
// adds with AddEntry; while ioFailure is set, call results report an I/O failure. Results arrive
// through CallResult when SteamAPI.RunCallbacks runs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Steamworks
{
    public static class SteamUserStats
    {
        /// <summary>
        /// Steam's limit on a leaderboard's name.
        /// </summary>
        private const int LeaderboardNameMax = 128;

        private class Entry
        {
            public CSteamID user;
            public int score;
            public int[] details;
        }

        private class Leaderboard
        {
            public string name;
            public ELeaderboardSortMethod sort;
            public List<Entry> entries = new List<Entry>();

            public void Rank()
            {
                // A stable sort: among equal scores the earlier entry ranks first.
                List<Entry> sorted = sort == ELeaderboardSortMethod.k_ELeaderboardSortMethodAscending
                    ? entries.OrderBy(e => e.score).ToList()
                    : entries.OrderByDescending(e => e.score).ToList();
                entries = sorted;
            }

            public int RankOf(CSteamID user)
            {
                return entries.FindIndex(e => e.user.m_SteamID == user.m_SteamID) + 1;
            }
        }

        private static readonly List<Leaderboard> Boards = new List<Leaderboard>();
        private static readonly List<LeaderboardEntry_t[]> Downloads = new List<LeaderboardEntry_t[]>();
        private static readonly List<int[][]> DownloadDetails = new List<int[][]>();
        private static readonly HashSet<string> Achievements = new HashSet<string>();
        private static readonly Dictionary<string, int> Stats = new Dictionary<string, int>();

        public static bool ioFailure;

        /// <summary>
        /// The achievements and stats as last stored.
        /// </summary>
        public static readonly HashSet<string> storedAchievements = new HashSet<string>();
        public static readonly Dictionary<string, int> storedStats = new Dictionary<string, int>();

        /// <summary>
        /// Adds another player's entry (a test's own call), kept as it is: its best score.
        /// </summary>
        public static void AddEntry(string boardName, CSteamID user, string personaName, int score, params int[] details)
        {
            Leaderboard board = Boards.FirstOrDefault(b => b.name == boardName);
            if (board == null)
            {
                board = new Leaderboard { name = boardName, sort = ELeaderboardSortMethod.k_ELeaderboardSortMethodDescending };
                Boards.Add(board);
            }
            board.entries.RemoveAll(e => e.user.m_SteamID == user.m_SteamID);
            board.entries.Add(new Entry { user = user, score = score, details = details });
            board.Rank();
            SteamFriends.personaNames[user.m_SteamID] = personaName;
        }

        private static Leaderboard Board(SteamLeaderboard_t handle)
        {
            int index = (int)handle.m_SteamLeaderboard - 1;
            return index >= 0 && index < Boards.Count ? Boards[index] : null;
        }

        private static SteamLeaderboard_t Handle(Leaderboard board)
        {
            return new SteamLeaderboard_t((ulong)Boards.IndexOf(board) + 1);
        }

        /// <summary>
        /// The display type is ignored in this stub; Steam stores it with a board it creates.
        /// </summary>
        public static SteamAPICall_t FindOrCreateLeaderboard(string pchLeaderboardName, ELeaderboardSortMethod eLeaderboardSortMethod, ELeaderboardDisplayType eLeaderboardDisplayType)
        {
            var result = new LeaderboardFindResult_t();
            if (!string.IsNullOrEmpty(pchLeaderboardName) && pchLeaderboardName.Length <= LeaderboardNameMax)
            {
                Leaderboard board = Boards.FirstOrDefault(b => b.name == pchLeaderboardName);
                if (board == null)
                {
                    board = new Leaderboard { name = pchLeaderboardName, sort = eLeaderboardSortMethod };
                    Boards.Add(board);
                }
                result.m_hSteamLeaderboard = Handle(board);
                result.m_bLeaderboardFound = 1;
            }
            return SteamAPI.Complete(result, ioFailure);
        }

        public static string GetLeaderboardName(SteamLeaderboard_t hSteamLeaderboard)
        {
            Leaderboard board = Board(hSteamLeaderboard);
            return board == null ? string.Empty : board.name;
        }

        public static int GetLeaderboardEntryCount(SteamLeaderboard_t hSteamLeaderboard)
        {
            Leaderboard board = Board(hSteamLeaderboard);
            return board == null ? 0 : board.entries.Count;
        }

        /// <summary>
        /// Global: the ranks from nRangeStart to nRangeEnd. Around the user: from nRangeStart to
        /// nRangeEnd places off the user's own (none when the user has no entry).
        /// </summary>
        public static SteamAPICall_t DownloadLeaderboardEntries(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardDataRequest eLeaderboardDataRequest, int nRangeStart, int nRangeEnd)
        {
            Leaderboard board = Board(hSteamLeaderboard);
            var result = new LeaderboardScoresDownloaded_t { m_hSteamLeaderboard = hSteamLeaderboard };
            if (board != null)
            {
                int first = nRangeStart, last = nRangeEnd;
                if (eLeaderboardDataRequest == ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser)
                {
                    int own = board.RankOf(SteamUser.GetSteamID());
                    first = own == 0 ? 1 : own + nRangeStart;
                    last = own == 0 ? 0 : own + nRangeEnd;
                }
                first = Math.Max(first, 1);
                last = Math.Min(last, board.entries.Count);
                var entries = new List<LeaderboardEntry_t>();
                var details = new List<int[]>();
                for (int rank = first; rank <= last; rank++)
                {
                    Entry e = board.entries[rank - 1];
                    entries.Add(new LeaderboardEntry_t { m_steamIDUser = e.user, m_nGlobalRank = rank, m_nScore = e.score, m_cDetails = e.details.Length });
                    details.Add(e.details);
                }
                Downloads.Add(entries.ToArray());
                DownloadDetails.Add(details.ToArray());
                result.m_hSteamLeaderboardEntries = new SteamLeaderboardEntries_t((ulong)Downloads.Count);
                result.m_cEntryCount = entries.Count;
            }
            return SteamAPI.Complete(result, ioFailure);
        }

        public static bool GetDownloadedLeaderboardEntry(SteamLeaderboardEntries_t hSteamLeaderboardEntries, int index, ref LeaderboardEntry_t pLeaderboardEntry, int[] pDetails, int cDetailsMax)
        {
            int download = (int)hSteamLeaderboardEntries.m_SteamLeaderboardEntries - 1;
            if (download < 0 || download >= Downloads.Count || index < 0 || index >= Downloads[download].Length)
            {
                return false;
            }
            pLeaderboardEntry = Downloads[download][index];
            int[] details = DownloadDetails[download][index];
            Array.Copy(details, pDetails, Math.Min(Math.Min(details.Length, cDetailsMax), pDetails.Length));
            return true;
        }

        /// <summary>
        /// Uploads the user's score. With KeepBest an entry changes only for a better score.
        /// </summary>
        public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardUploadScoreMethod eLeaderboardUploadScoreMethod, int nScore, int[] pScoreDetails, int cScoreDetailsCount)
        {
            Leaderboard board = Board(hSteamLeaderboard);
            var result = new LeaderboardScoreUploaded_t { m_hSteamLeaderboard = hSteamLeaderboard, m_nScore = nScore };
            if (board != null && !ioFailure)
            {
                CSteamID user = SteamUser.GetSteamID();
                Entry old = board.entries.FirstOrDefault(e => e.user.m_SteamID == user.m_SteamID);
                bool better = old == null || (board.sort == ELeaderboardSortMethod.k_ELeaderboardSortMethodAscending ? nScore < old.score : nScore > old.score);
                result.m_nGlobalRankPrevious = board.RankOf(user);
                if (better || eLeaderboardUploadScoreMethod == ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodForceUpdate)
                {
                    board.entries.Remove(old);
                    board.entries.Add(new Entry { user = user, score = nScore, details = pScoreDetails.Take(cScoreDetailsCount).ToArray() });
                    board.Rank();
                    result.m_bScoreChanged = 1;
                    result.m_nGlobalRankNew = board.RankOf(user);
                }
                result.m_bSuccess = 1;
            }
            return SteamAPI.Complete(result, ioFailure);
        }

        /// <summary>
        /// Always true in this stub; Steam returns false for an achievement it does not define or
        /// before stats arrive.
        /// </summary>
        public static bool SetAchievement(string pchName)
        {
            Achievements.Add(pchName);
            return true;
        }

        /// <summary>
        /// An unknown stat gives 0 and true in this stub; Steam returns false for a stat it does
        /// not define.
        /// </summary>
        public static bool GetStat(string pchName, out int pData)
        {
            Stats.TryGetValue(pchName, out pData);
            return true;
        }

        public static bool SetStat(string pchName, int nData)
        {
            Stats[pchName] = nData;
            return true;
        }

        /// <summary>
        /// Stored at once here; Steam sends the stats to its server and reports back through a
        /// callback.
        /// </summary>
        public static bool StoreStats()
        {
            storedAchievements.UnionWith(Achievements);
            foreach (KeyValuePair<string, int> stat in Stats)
            {
                storedStats[stat.Key] = stat.Value;
            }
            return true;
        }
    }
}
