/*
 * Keeps a local copy of Steam leaderboards through a polled state machine. Load and LoadBoard only
 * reset flags and queue board ids. Each Update call then issues at most one Steam request while
 * none is pending: first it finds every configured board not yet cached, then it downloads scores
 * for each queued board. A score download is two requests, entries around the user and then from
 * the top, merged into one rank-sorted list. When the queue empties, the stored callback gets the
 * overall success. SubmitScore uploads a score, reports the rank and reloads that board.
 */
using UnityEngine;
using System.Collections.Generic;
using Steamworks;

public class LeaderboardManager
{
	/// <summary>
	/// One leaderboard entry as shown: global rank, player name, Steam user id, score and the date
	/// read from the entry's first detail value.
	/// </summary>
	public class Row
	{
		public int rank;
		public string name;
		public ulong userId;
		public int score;
		public System.DateTime date;
	}

	/// <summary>
	/// Cached state for one Steam leaderboard. Its rows stay sorted by ascending rank, with no two
	/// rows of the same rank.
	/// </summary>
	private class Board
	{
		/// <summary>
		/// Handle returned by the find request. _board and _boardId search the dictionary by this
		/// value.
		/// </summary>
		public SteamLeaderboard_t id;
		public readonly List<Row> rows;
		/// <summary>
		/// Stays -1 until the find result supplies Steam's entry count, and is refreshed after each
		/// score upload.
		/// </summary>
		public int totalEntriesCount;
		public bool isValid;	// true if can query score from this board
		/// <summary>
		/// Display name taken from the configured ScoreBoard; the dictionary key is instead the id
		/// sent to Steam.
		/// </summary>
		public string boardName;

		public Board ()
		{
			rows = new List<Row>();
			totalEntriesCount = -1;
			isValid = false;
			boardName = string.Empty;
		}
	}

	/// <summary>
	/// Each CallResult routes the completion of one kind of Steam call to its handler. Two separate
	/// wrappers let around-user and top downloads reach different handlers even though both carry
	/// the same result type.
	/// </summary>
	private readonly CallResult<LeaderboardFindResult_t> LeaderboardFindResult;
	private readonly CallResult<LeaderboardScoresDownloaded_t> LeaderboardScoresDownloaded;
	private readonly CallResult<LeaderboardScoresDownloaded_t> LeaderboardTopScoresDownloaded;
	private readonly CallResult<LeaderboardScoreUploaded_t> LeaderboardScoreUploaded;

	/// <summary>
	/// True while a Steam request started here is pending. Update does nothing while it is set,
	/// which serialises all requests.
	/// </summary>
	private bool _loading;
	private bool _boardsLoaded;
	private bool _scoreLoaded;
	private bool _boardsLoadError;
	private bool _scoreLoadError;

	private List<string> _boardIds = new List<string>();
	private List<string> _boardNames = new List<string>();
	private readonly Dictionary<string, Board> _leaderboards = new Dictionary<string, Board>();
	/// <summary>
	/// Board ids whose scores Update still has to download, one per request.
	/// </summary>
	private Queue<string> _toLoadScores = new Queue<string>();

    /// <summary>
    /// Combined target of rows to show. NeighbourNumberRows is how many entries above and below the
    /// user the first download asks for.
    /// </summary>
    private static int MaxNumberRows = 17;
    private static int NeighbourNumberRows = 3;

	/// <summary>
	/// Only one callback is held; each Load or LoadBoard call replaces it.
	/// </summary>
	private ScoreUpdatedResult _callbacks;

	public LeaderboardManager ()
	{
        // init boards
        SpecialModifiersContext modifiers = SpecialModifiers.Context;
        // _boardIds and _boardNames are filled in parallel, so the same index gives a board's
        // Steam id and its display name.
        for (int i = 0; i < modifiers.scoreBoards.Length; i++) {
            ScoreBoard scoreBoard = modifiers.scoreBoards[i];
            _boardIds.Add(scoreBoard.id);
            _boardNames.Add(scoreBoard.name);
        }

		LeaderboardFindResult = CallResult<LeaderboardFindResult_t>.Create(OnLeaderboardFindResult);
		LeaderboardScoresDownloaded = CallResult<LeaderboardScoresDownloaded_t>.Create(OnLeaderboardScoresDownloaded);
		LeaderboardTopScoresDownloaded = CallResult<LeaderboardScoresDownloaded_t>.Create(OnLeaderboardTopScoresDownloaded);
		LeaderboardScoreUploaded = CallResult<LeaderboardScoreUploaded_t>.Create(OnLeaderboardScoreUploaded);
	}

	public void Destroy ()
	{
	}

	private void _log (string str)
	{
	}

	public List<string> BoardIds {
		get { return _boardIds; }
	}

	/// <summary>
	/// Clears the cache and queues every configured board; the work itself happens over later
	/// Update calls. Without an initialised Steam, the callback gets false at once and nothing is
	/// queued.
	/// </summary>
	public void Load (ScoreUpdatedResult callback = null)
	{
		_log("UpdateLeaderboards +");

		_callbacks = callback;

		// request
		_loading = false;
		// Resetting _loading together with the phase flags lets Update start issuing requests on
		// its next call.
		_boardsLoaded = false;
		_scoreLoaded = false;
		_boardsLoadError = false;
		_scoreLoadError = false;

		if ((null == SteamManager.Instance) || !SteamManager.Instance.IsInitialized)
		{
			if( _callbacks != null) {
				_callbacks.Invoke(false);
			}
			return;
		}
		
		_leaderboards.Clear();

		// all items
		_toLoadScores.Clear();
		foreach(string boardId in _boardIds) {
			_toLoadScores.Enqueue(boardId);
		}
		
		_log("UpdateLeaderboards -");
	}

	/// <summary>
	/// Works like Load for a single board. Only that board is dropped from the cache, so Update
	/// re-finds just it before downloading its scores.
	/// </summary>
	public void LoadBoard(string boardId, ScoreUpdatedResult callback = null)
	{
		_log("UpdateLeaderboard " + boardId + " +");

		_callbacks = callback;

		// request
		_loading = false;
		_boardsLoaded = false;
		_scoreLoaded = false;
		_boardsLoadError = false;
		_scoreLoadError = false;

		if ((null == SteamManager.Instance) || !SteamManager.Instance.IsInitialized) {
			if (_callbacks != null) {
				_callbacks.Invoke(false);
			}
			return;
		}
		
		if (_leaderboards.ContainsKey(boardId)) {
			_leaderboards.Remove(boardId);
		}

		_toLoadScores.Clear();
        _toLoadScores.Enqueue(boardId);
		
		_log("UpdateLeaderboard" + boardId + " -");
	}

    public bool IsBoardValid(string boardId)
    {
       Board board = _leaderboards.ContainsKey(boardId) ? _leaderboards[boardId] : null;
       return board != null && board.isValid;
    }

    public bool IsBoardLoading(string boardId)
    {
        Board board = _leaderboards.ContainsKey(boardId) ? _leaderboards[boardId] : null;
        // _loading covers any pending request. This therefore reports true for a board that is
        // missing or not yet valid while any request runs.
        return _loading && (board == null || !board.isValid);
    }

	public List<Row> GetScore (string boardId)
	{
		Board board = _leaderboards.ContainsKey(boardId) ? _leaderboards[boardId] : null;
		if (board == null) {
			return new List<Row>();
		}
	
		// Returns the cached list itself, which later downloads clear and refill. An unknown board
		// yields a fresh empty list on each call.
		return board.rows;
	}

	public int GetTotalEntriesCount (string boardId) 
	{
		Board board = _leaderboards.ContainsKey(boardId) ? _leaderboards[boardId] : null;
		return null != board ? board.totalEntriesCount : -1;
	}

    /// <summary>
    /// Shows a localised network error, with optional detail, when the UI exists, and reports
    /// failure to the stored callback.
    /// </summary>
    private void _showError(string text = null)
    {
        if (UIManager.IsAlive) {
            UIManager.instance.InfoPanel.AddText(("Network Error").Localize() + (text != null ? "\n\n" + text : string.Empty));
        }
        if (_callbacks != null) {
            _callbacks.Invoke(false);
        }
    }

	public void Update(float dt)
	{
        if (_loading) {
            return;
        }

        // load boards
        if (!_boardsLoaded && !_boardsLoadError) {

            // check
            foreach (string key in _boardIds) {
                // First phase: request the first configured board missing from the cache and
                // return. Once that find completes, the next call moves on to the next missing
                // board.
                if (_leaderboards.ContainsKey(key)) {
                    continue;
                }

                _loadLeaderboard(key);

                return;
            }

            // Reached only when every configured id is in the cache.
            _boardsLoaded = true;
        }

		// Second phase: one queued board per call. Its download chain ends by clearing _loading,
		// and the next call then takes the next id.
		if (_boardsLoaded && !_scoreLoaded && !_scoreLoadError) {
            // load latest
			if (_toLoadScores.Count > 0) {
                string boardId = _toLoadScores.Dequeue();
                _downloadScores(boardId, NeighbourNumberRows);
                return;
			}

            // callback if we've finished
            _scoreLoaded = true;

            // Both _boardsLoaded and _scoreLoaded are true here, so success depends only on the
            // two error flags.
            bool success = _boardsLoaded && _scoreLoaded && !_boardsLoadError && !_scoreLoadError;
			if( null != _callbacks) {
				_callbacks(success);
			}
            Debug.Log("Leaderboards loaded: " + success);
		}
	}
	
	private string _boardId (SteamLeaderboard_t board)
	{
		_log("_boardId");

		foreach(KeyValuePair<string, Board> kv in _leaderboards) {
			if( kv.Value.id == board) {
				return kv.Key;
			}
		}

		return null;
	}

	private Board _board (SteamLeaderboard_t board)
	{
		_log("_board");

		foreach(KeyValuePair<string, Board> kv in _leaderboards) {
			if( kv.Value.id == board) {
				return kv.Value;
			}
		}
		
		return null;
	}

	private void _loadLeaderboard (string boardId)
	{
		_log("_loadLeaderboard +: " + boardId);
		
		// Descending sort makes higher scores rank first. Steam creates the board if it does not
		// exist.
		SteamAPICall_t handle = SteamUserStats.FindOrCreateLeaderboard(boardId, ELeaderboardSortMethod.k_ELeaderboardSortMethodDescending, ELeaderboardDisplayType.k_ELeaderboardDisplayTypeNumeric);
		
		_loading = true;
		LeaderboardFindResult.Set(handle, null);
		
		_log("_loadLeaderboard -");
	}
	
	private void OnLeaderboardFindResult (LeaderboardFindResult_t param, bool biofailure)
	{
		_log("OnLeaderboardFindResult +");
		
		// A failed find stops the first phase. _boardsLoadError keeps Update from retrying or
		// reaching the score phase until the next Load.
		if (0 == param.m_bLeaderboardFound || biofailure) {
			_log("Could not find leaderboard");
            _showError("Could not find leaderboard");
			_boardsLoadError = true;
            _loading = false;
		}
		else
		{
            string boardName = SteamUserStats.GetLeaderboardName(param.m_hSteamLeaderboard);
            int entriesCount = SteamUserStats.GetLeaderboardEntryCount(param.m_hSteamLeaderboard);

            // Steam's board name is matched back against the configured ids. A name not among them
            // is logged and left uncached.
            int boardIndex = _boardIds.IndexOf(boardName);
            if (boardIndex >= 0) {
                string name = _boardNames[_boardIds.IndexOf(boardName)];
                _leaderboards.Add(boardName, new Board() {
                    id = param.m_hSteamLeaderboard,
                    totalEntriesCount = entriesCount,
                    boardName = name
                });
            } else {
                Debug.LogError("Invalid leaderboard found");
            }

            _log("OnLeaderboardFindResult -");
            _loading = false;
        }
	}
	
	private void _downloadScores(string boardId, int rNum, bool fromTop = false)
	{
        _loading = true;

		_log("_downloadScores for " + boardId);

        SteamAPICall_t handle;
        if (fromTop) {
            handle = SteamUserStats.DownloadLeaderboardEntries(_leaderboards[boardId].id, ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal, 0, rNum);
            LeaderboardTopScoresDownloaded.Set(handle, null);
		}
		else
		{
            // Asks for entries from rNum ranks above the user to rNum below. The fromTop branch
            // instead asks for the global range from 0 to rNum.
            handle = SteamUserStats.DownloadLeaderboardEntries(_leaderboards[boardId].id, ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser, -rNum, rNum);
            LeaderboardScoresDownloaded.Set(handle, null);
        }
	}

    /// <summary>
    /// Adds downloaded entries into the board's rows, keeping them sorted by rank. If no cached
    /// board matches the handle, a score error is flagged.
    /// </summary>
    private void _processRows(LeaderboardScoresDownloaded_t param)
    {
        Board board = _board(param.m_hSteamLeaderboard);
        if (board == null) {
            _showError("Could not download score");
            _scoreLoadError = true;
            return;
        }

        int[] dateInt = new int[1];
        int entriesCount = param.m_cEntryCount;
        LeaderboardEntry_t entry = new LeaderboardEntry_t();
        for (int i = 0; i < entriesCount; i++) {
            // The single detail int holds the date that SubmitScore uploaded with the score.
            SteamUserStats.GetDownloadedLeaderboardEntry(param.m_hSteamLeaderboardEntries, i, ref entry, dateInt, 1);

            int rank = entry.m_nGlobalRank;
            // Prefers the local player's nickname for the user and falls back to the persona name.
            string name = SteamFriends.GetPlayerNickname(entry.m_steamIDUser);
            if (string.IsNullOrEmpty(name)) {
                name = SteamFriends.GetFriendPersonaName(entry.m_steamIDUser);
            }
            int score = entry.m_nScore;
            System.DateTime date = dateInt[0].ToDate();

            Row row = new Row {
                rank = rank,
                name = name,
                userId = entry.m_steamIDUser.m_SteamID,
                score = score,
                date = date
            };

            // Insertion keeps ranks ascending. With rows ranked 2 and 5, rank 3 goes in at index
            // 1, rank 9 is appended and a second rank 5 is dropped, so entries from both downloads
            // merge without duplicates.
            int j = 0;
            bool inserted = false;
            for (; j < board.rows.Count; j++) {
                if (board.rows[j].rank >= rank) {
                    if (board.rows[j].rank > rank) {
                        board.rows.Insert(j, row);
                    }
                    inserted = true;
                    break;
                }
            }

            if (!inserted) {
                board.rows.Add(row);
            }
        }
    }

	private void OnLeaderboardScoresDownloaded (LeaderboardScoresDownloaded_t param, bool biofailure)
	{
		_log("OnLeaderboardScoresDownloaded");

        if (biofailure) {
            _showError("Could not download score");
            _scoreLoadError = true;
            _loading = false;
            return;
        }

        Board board = _board(param.m_hSteamLeaderboard);
		if (board == null) {
            _showError("Could not download score");
            _scoreLoadError = true;
            _loading = false;            
			return;
		}

        // Rows are rebuilt from scratch here; the top download that follows only adds to them.
        board.rows.Clear();

        _processRows(param);

        // Sizes the top download. With the user at rank 100, the rows hold ranks 97 to 103: seven
        // rows, and the last rank exceeds 17, so 17 minus 7 gives 10. With the user at rank 5, the
        // last row is rank 8, so the full 17 is requested and overlap is dropped by rank.
        int nextRowsCount = MaxNumberRows - board.rows.Count;
        if (board.rows.Count > 0) {
            int rank = board.rows[board.rows.Count - 1].rank;
            if (rank <= MaxNumberRows) {
                nextRowsCount = MaxNumberRows;
            }
        }

        _loading = false;
		// The chain continues straight into the top download for the same board, whose id is found
		// again from the handle.
		_downloadScores(_boardId(param.m_hSteamLeaderboard), nextRowsCount, true);
	}

    private void OnLeaderboardTopScoresDownloaded(LeaderboardScoresDownloaded_t param, bool biofailure)
    {
        _log("OnLeaderboardScoresDownloaded");

        if (biofailure) {
            _showError("Could not download score");
            _scoreLoadError = true;
            _loading = false;
            return;
        }

        Board board = _board(param.m_hSteamLeaderboard);
        if (board == null) {
            _showError("Could not download score");
            _scoreLoadError = true;
            _loading = false;
            return;
        }

        _processRows(param);

        // Only now is the board marked valid, so IsBoardValid stays false until both downloads
        // succeed.
        board.isValid = true;
        _loading = false;
    }

	public void SubmitScore (string boardId, int score)
	{
        Board board = _leaderboards.ContainsKey(boardId) ? _leaderboards[boardId] : null;
		if( board != null) {
			// The current time is uploaded as the entry's single detail value and read back as the
			// row date. KeepBest lets Steam keep the better of the old and new scores.
			int[] dateInt = new int[] { System.DateTime.Now.ToInt() };

			SteamAPICall_t handle = SteamUserStats.UploadLeaderboardScore(board.id, ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest, score, dateInt, 1);
			// Setting _loading pauses Update until the upload result arrives.
			_loading = true;
			LeaderboardScoreUploaded.Set(handle, null);
		}
	}
	
	private void OnLeaderboardScoreUploaded (LeaderboardScoreUploaded_t param, bool biofailure)
	{
		_log("OnLeaderboardScoreUploaded");

        // Cleared before the failure check so that a failed upload does not stall Update.
        _loading = false;
		if (biofailure) {
            _showError("Could not submit score");
            return;
		}

        Board board = _board(param.m_hSteamLeaderboard);
        if (board != null) {
            board.totalEntriesCount = SteamUserStats.GetLeaderboardEntryCount(param.m_hSteamLeaderboard);
        }

		string boardId = _boardId(param.m_hSteamLeaderboard);
        if (UIManager.IsAlive && board != null && param.m_bSuccess != 0) {
            string text = "Your Score {score} committed to {boardName} leaderboard".Localize();
            text = text.Replace("{score}", param.m_nScore.ToString().SetColor(UIHelper.ClrHighlight));
            text = text.Replace("{boardName}", board.boardName.Localize().SetColor(UIHelper.ClrHighlight));

            string textRank;
            // A previous rank of 0 is treated as the user having no earlier entry on this board.
            if (param.m_bScoreChanged != 0) {
                if (0 == param.m_nGlobalRankPrevious) {
                    textRank = "Your rank is #{newRank}".Localize();
                }
                else if (param.m_nGlobalRankNew != param.m_nGlobalRankPrevious){
                    textRank = "Your new rank is #{newRank} (previous rank was #{oldRank})".Localize();
                } else {
                    textRank = "Your rank remains #{oldRank}".Localize();
                }
            } else {
                // With an unchanged score and a reported rank of 0, the user's row in the cached
                // rows, if present, supplies the rank. The previous rank is then set equal, so the
                // message shows that rank.
                if (param.m_nGlobalRankNew == 0) {
                    foreach (var row in board.rows) {
                        if (row.userId == SteamManager.UserID) {
                            param.m_nGlobalRankNew = row.rank;
                            break;
                        }
                    }
                }
                param.m_nGlobalRankPrevious = param.m_nGlobalRankNew;
                textRank = "Your rank remains #{oldRank}".Localize();
            }

            textRank = textRank.Replace("{newRank}", ("" + param.m_nGlobalRankNew).SetColor(UIHelper.ClrHighlight));
            textRank = textRank.Replace("{oldRank}", ("" + param.m_nGlobalRankPrevious).SetColor(UIHelper.ClrHighlight));

            UIManager.instance.InfoPanel.AddText(text, true);
            UIManager.instance.InfoPanel.AddText(textRank);

            // load only this board; while a load is still running, the board joins its queue, so
            // the load goes on and its callback still comes
            if (_scoreLoaded || _boardsLoadError || _scoreLoadError) {
                LoadBoard(boardId);
            } else if (!_toLoadScores.Contains(boardId)) {
                _toLoadScores.Enqueue(boardId);
            }
		}
    }
}
