using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The panel of the player's team: a row for each teammate, controlled ones first when asked.
/// </summary>
public class CharacterPanel : MonoBehaviour
{
    /// <summary>
    /// The inactive row that each row is made from, beside them.
    /// </summary>
    public Text rowTemplate;

    private readonly List<Text> _rows = new List<Text>();

    public void Rebuild(bool controlledFirst)
    {
        foreach (Text row in _rows)
        {
            Destroy(row.gameObject);
        }
        _rows.Clear();
        List<int> team = new List<int>(Game.personPool.data.team);
        if (controlledFirst)
        {
            team.Sort((a, b) => Game.personPool.PersonById(b).IsPlayerControlled.CompareTo(Game.personPool.PersonById(a).IsPlayerControlled));
        }
        foreach (int uid in team)
        {
            Text row = Instantiate(rowTemplate, rowTemplate.transform.parent);
            row.gameObject.SetActive(true);
            row.text = Game.personPool.PersonById(uid).LocalizedName;
            _rows.Add(row);
        }
    }
}
