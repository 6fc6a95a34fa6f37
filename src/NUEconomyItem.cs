/*
 * Wraps one row of the economy table, finds its text, icons and goods cells by child path, and
 * fills them from an EconomyContentItem. Goods come from live data when the town has a
 * subscription or is the player's current node, otherwise from a cached copy. Prices follow the
 * dialog's buy/sell mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class NUEconomyItem
{
	public Text txtDistance;

	public Text txtTownName;

	public Image imgFraction;

	public Image imgClock;

	public Image imgBG;

	/// <summary>
	/// Sized for every goods kind, but the constructor fills one slot fewer and Fill skips Coal, so
	/// the last slot stays null.
	/// </summary>
	public NUGoodsItem[] nuGoodsItemList = new NUGoodsItem[Economy.GoodsKindQuantity];

	public GameObject panelGoods;

	public GameObject panelText;

	public NUToolTip clockToolTip;

	public NUEconomyItem(GameObject go)
	{
		Transform root = go.transform;
		this.imgBG = go.GetComponent<Image>();
		this.txtDistance = root.FindChild("imgDistance/txtDistance").GetComponent<Text>();
		this.txtTownName = root.FindChild("panelTown/txtTown").GetComponent<Text>();
		this.imgFraction = root.FindChild("panelTown/Image").GetComponent<Image>();
		this.imgClock = root.FindChild("panelTown/imgClock").GetComponent<Image>();
		this.clockToolTip = this.imgClock.GetComponent<NUToolTip>();
		this.panelText = root.FindChild("panelGoods/captionImg/Text").gameObject;
		this.panelGoods = root.FindChild("panelGoods/goodsItemGrid").gameObject;
		GameObject goodsGrid = root.FindChild("panelGoods/goodsItemGrid").gameObject;
		for (int i = 0; i < Economy.GoodsKindQuantity - 1; i++)
		{
			string itemName = "goodsItem (" + i + ")";
			this.nuGoodsItemList[i] = new NUGoodsItem(goodsGrid.transform.FindChild(itemName).gameObject);
		}
	}

	public void Fill(EconomyContentItem economyItem)
	{
		Economy economy = economyItem.economy;
		// One shared image is moved into the row with distance 0. Other rows hide it only if it
		// currently sits in them, so it stays visible while it is in another row.
		if (economyItem.distance == 0)
		{
			Image imgWalter = UIManager.instance.Economy.imgWalter;
			imgWalter.transform.SetParent(this.txtDistance.gameObject.transform, false);
			imgWalter.gameObject.SetActive(true);
			this.txtDistance.text = string.Empty;
		}
		else
		{
			this.txtDistance.text = economyItem.distance.ToString(string.Empty);
			Image imgWalter = UIManager.instance.Economy.imgWalter;
			if (imgWalter.transform.parent == this.txtDistance.transform)
			{
				imgWalter.gameObject.SetActive(false);
			}
		}
		this.txtTownName.text = economyItem.town.Name.Localize(ELCategory.Name);
		this.imgFraction.sprite = economy.Town.government.Org.Icon;
		bool showLiveGoods = economy.HasSubscription || economy.Town.ParentId == Game.player.CurrentNodeId;
		// The clock shows for visited towns whose goods are cached rather than live, with the
		// subscription tooltip text.
		if (showLiveGoods || !economy.Town.IsVisited)
		{
			this.imgClock.gameObject.SetActive(false);
		}
		else
		{
			this.imgClock.gameObject.SetActive(true);
			this.clockToolTip.text = economy.SubscriptionToolTipText;
		}
		int slot = 0;
		bool isVisited = economyItem.town.IsVisited;
		// Coal has no on-screen slot, so a separate counter packs the remaining kinds into
		// consecutive items.
		for (int i = 0; i < Economy.GoodsKindQuantity; i++)
		{
			if (i != (int)EEconomyGoodsType.Coal)
			{
				NUGoodsItem nugoodsItem = this.nuGoodsItemList[slot++];
				EconomyGoods economyGoods = (!showLiveGoods) ? economy.GetCachedGoods((EEconomyGoodsType)i) : economy[i];
				// When no cached entry exists for this kind, the live goods are used.
				if (economyGoods == null)
				{
					economyGoods = economy[i];
				}
				nugoodsItem.SetVisible(isVisited);
				nugoodsItem.imgContraband.gameObject.SetActive(economyGoods.isContraband);
				if (isVisited)
				{
					this.panelGoods.SetActive(true);
					this.panelText.SetActive(false);
					// No trend arrow is shown for minor goods or when trading clues are off; an
					// increment rate of 0 or below shows the down arrow.
					if (economyGoods.IsMinorUsing || !Game.economyManager.TradingClues)
					{
						nugoodsItem.imgTrandSmall.gameObject.SetActive(false);
					}
					else
					{
						nugoodsItem.imgTrandSmall.gameObject.SetActive(true);
						nugoodsItem.imgTrandSmall.sprite = ((economyGoods.incrementRate <= 0f) ? SpecialModifiersGUI.Context.iconGoodsTrandDown : SpecialModifiersGUI.Context.iconGoodsTrandUp);
					}
					float price = (!NUEconomy.ShowPriceBuyInTown) ? economyGoods.SellPrice : economyGoods.BuyPrice;
					nugoodsItem.txtPrice.text = UIHelper.MoneyToString(price, true, false, false);
					nugoodsItem.txtQuantity.text = economyGoods.Quantity.ToString(string.Empty);
					// An empty stock shows its 0 in grey.
					if (economyGoods.Quantity == 0)
					{
						nugoodsItem.txtQuantity.text = nugoodsItem.txtQuantity.text.SetColor(Color.grey);
					}
				}
				else
				{
					// Unvisited towns replace the goods grid with a not-visited note.
					this.panelGoods.SetActive(false);
					this.panelText.SetActive(true);
					this.panelText.GetComponent<Text>().text = "City wasn't visited yet.".Localize(ELCategory.UGUI);
				}
			}
		}
	}
}
