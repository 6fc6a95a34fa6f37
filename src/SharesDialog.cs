using System.Linq;
using UnityEngine.UI;

/// <summary>
/// The dialog of the railroad company's shares: how many the hero and the rival hold.
/// </summary>
public class SharesDialog : NUDialog<SharesDialog>
{
    public Text heroShares;
    public Text rivalShares;

    /// <summary>
    /// Shows the dialog above the others, with the shares as they are now.
    /// </summary>
    public void FirstModalShow()
    {
        heroShares.text = Shares(Game.personPool.Hero()).ToString();
        rivalShares.text = Shares(Game.economyManager.shareManager.EnemyShareHolder()).ToString();
        Show(true);
    }

    private static int Shares(Person person)
    {
        if (person == null)
        {
            return 0;
        }
        int shareType = Game.economyManager.shareManager.ShareItem.itemTypeUID;
        var items = person == Game.personPool.Hero() ? Game.player.HeroChest.Items : person.inventory.Items;
        return items.Select(id => Game.itemManager.ItemById(id)).Where(i => i.BaseTypeID == shareType).Sum(i => i.Count);
    }
}
