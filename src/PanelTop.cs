using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The top panel of the game: the player's money and the game's date.
/// </summary>
public class PanelTop : MonoBehaviour
{
    public Text money;
    public Text date;

    public void UpdateInfo()
    {
        money.text = UIHelper.MoneyToString(Game.player.Money, true);
        date.text = Game.timeLine.Date.ToString("yyyy-MM-dd HH:mm");
    }
}
