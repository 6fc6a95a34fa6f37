/*
 * Lists the leaderboards in a dropdown and shows the rows of the chosen one. Showing the dialog
 * fills the dropdown from the settings' score boards and starts a load. The load's callback and
 * each change of choice rebuild the rows: the old ones are destroyed and the template is cloned
 * once per score.
 */
using System.Collections.Generic;
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The dialog of the leaderboards: it loads them and shows the rows of the chosen board.
/// </summary>
public class ScoreDialog : NUDialog<ScoreDialog>
{
    public Dropdown boardList;
    /// <summary>
    /// The inactive row that each shown row is made from, beside them.
    /// </summary>
    public LeaderboardRow rowTemplate;

    private readonly List<LeaderboardRow> _rows = new List<LeaderboardRow>();

    private static LeaderboardManager Leaderboards
    {
        get { return Singleton<SALManager>.instance.Leaderboards; }
    }

    public override void Show(bool show)
    {
        base.Show(show);
        if (show)
        {
            boardList.options = SpecialModifiers.Context.scoreBoards.Select(b => new Dropdown.OptionData(b.name.Localize())).ToList();
            Leaderboards.Load(OnLoaded);
        }
    }

    private void OnLoaded(bool success)
    {
        ShowRows();
    }

    public void OnBoardChanged(int index)
    {
        ShowRows();
    }

    private void ShowRows()
    {
        foreach (LeaderboardRow row in _rows)
        {
            Destroy(row.gameObject);
        }
        _rows.Clear();
        // The dropdown's index picks an entry of BoardIds, so its options and BoardIds are taken
        // to be in the same order.
        List<LeaderboardManager.Row> scores = Leaderboards.GetScore(Leaderboards.BoardIds[boardList.value]);
        ulong user = SteamUser.GetSteamID().m_SteamID;
        for (int i = 0; i < scores.Count; i++)
        {
            // Each clone is placed under the template's parent and activated, since the template
            // itself stays inactive.
            LeaderboardRow row = Instantiate(rowTemplate, rowTemplate.transform.parent);
            row.gameObject.SetActive(true);
            row.rank.text = scores[i].rank.ToString();
            row.playerName.text = scores[i].name;
            row.score.text = scores[i].score.ToString();
            row.date.text = scores[i].date.ToString("yyyy-MM-dd");
            row.selected.SetActive(scores[i].userId == user);
            // Backgrounds alternate from the first row, so indexes 0, 1 and 2 get the odd, even
            // and odd backgrounds.
            row.oddBack.SetActive(i % 2 == 0);
            row.evenBack.SetActive(i % 2 != 0);
            _rows.Add(row);
        }
    }
}
