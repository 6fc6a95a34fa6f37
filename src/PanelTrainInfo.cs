using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The panel of the player's train: its carriages and the goods it carries.
/// </summary>
public class PanelTrainInfo : MonoBehaviour
{
    public Text carriages;
    public Text goods;

    public void UpdateInfo()
    {
        carriages.text = Train.userTrain.Count.ToString();
        goods.text = Game.player.Goods.Count.ToString();
    }
}
