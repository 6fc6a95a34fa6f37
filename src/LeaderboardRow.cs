/*
 * View component for one leaderboard line: four texts, a selection marker and alternating
 * backgrounds.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardRow : MonoBehaviour {
    public Text rank, playerName, score, date;
    public GameObject selected;
    public GameObject oddBack;
    public GameObject evenBack;
}
