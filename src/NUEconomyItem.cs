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
	/// Sized for every goods kind, but only one fewer slot is filled; the last stays null.
	/// </summary>
	public NUGoodsItem[] nuGoodsItemList = new NUGoodsItem[Economy.GoodsKindQuantity];

	public GameObject panelGoods;

	public GameObject panelText;

	public NUToolTip clockToolTip;

	public NUEconomyItem(GameObject go)
	{
		Transform transform = go.transform;
		this.imgBG = go.GetComponent<Image>();
		this.txtDistance = transform.FindChild("imgDistance/txtDistance").GetComponent<Text>();
		this.txtTownName = transform.FindChild("panelTown/txtTown").GetComponent<Text>();
		this.imgFraction = transform.FindChild("panelTown/Image").GetComponent<Image>();
		this.imgClock = transform.FindChild("panelTown/imgClock").GetComponent<Image>();
		this.clockToolTip = this.imgClock.GetComponent<NUToolTip>();
		this.panelText = transform.FindChild("panelGoods/captionImg/Text").gameObject;
		this.panelGoods = transform.FindChild("panelGoods/goodsItemGrid").gameObject;
		GameObject gameObject = transform.FindChild("panelGoods/goodsItemGrid").gameObject;
		for (int i = 0; i < Economy.GoodsKindQuantity - 1; i++)
		{
			string text = "goodsItem (" + i + ")";
			this.nuGoodsItemList[i] = new NUGoodsItem(gameObject.transform.FindChild(text).gameObject);
		}
	}

	public void Fill(EconomyContentItem economyItem)
	{
		Economy economy = economyItem.economy;
		// Distance zero marks the current town: the shared marker image moves into this row
		// instead of showing a number.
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
			Image imgWalter2 = UIManager.instance.Economy.imgWalter;
			// The marker is hidden only when it currently sits in this row, so the row that still
			// holds the current town keeps it.
			if (imgWalter2.transform.parent == this.txtDistance.transform)
			{
				imgWalter2.gameObject.SetActive(false);
			}
		}
		this.txtTownName.text = economyItem.town.Name.Localize(ELCategory.Name);
		this.imgFraction.sprite = economy.Town.government.Org.Icon;
		// Subscribed towns and the town the player is in show live goods; other towns show cached
		// goods, falling back to live ones when nothing is cached.
		bool flag = economy.HasSubscription || economy.Town.ParentId == Game.player.CurrentNodeId;
		if (flag || !economy.Town.IsVisited)
		{
			this.imgClock.gameObject.SetActive(false);
		}
		else
		{
			this.imgClock.gameObject.SetActive(true);
			this.clockToolTip.text = economy.SubscriptionToolTipText;
		}
		int num = 0;
		bool isVisited = economyItem.town.IsVisited;
		// Goods kind 8 has no on-screen slot, so a separate counter packs the remaining kinds into
		// consecutive items.
		for (int i = 0; i < Economy.GoodsKindQuantity; i++)
		{
			if (i != 8)
			{
				NUGoodsItem nugoodsItem = this.nuGoodsItemList[num++];
				EconomyGoods economyGoods = (!flag) ? economy.GetCachedGoods((EEconomyGoodsType)i) : economy[i];
				if (economyGoods == null)
				{
					economyGoods = economy[i];
				}
				EconomyGoods economyGoods2 = economyGoods;
				nugoodsItem.SetVisible(isVisited);
				nugoodsItem.imgContraband.gameObject.SetActive(economyGoods2.isContraband);
				if (isVisited)
				{
					this.panelGoods.SetActive(true);
					this.panelText.SetActive(false);
					if (economyGoods2.IsMinorUsing || !Game.economyManager.TradingClues)
					{
						nugoodsItem.imgTrandSmall.gameObject.SetActive(false);
					}
					else
					{
						nugoodsItem.imgTrandSmall.gameObject.SetActive(true);
						nugoodsItem.imgTrandSmall.sprite = ((economyGoods2.incrementRate <= 0f) ? SpecialModifiersGUI.Context.iconGoodsTrandDown : SpecialModifiersGUI.Context.iconGoodsTrandUp);
					}
					float num2 = (!NUEconomy.ShowPriceBuyInTown) ? economyGoods2.SellPrice : economyGoods2.BuyPrice;
					nugoodsItem.txtPrice.text = UIHelper.MoneyToString(num2, true, false, false);
					nugoodsItem.txtQuantity.text = economyGoods2.Quantity.ToString(string.Empty);
					if (economyGoods2.Quantity == 0)
					{
						nugoodsItem.txtQuantity.text = nugoodsItem.txtQuantity.text.SetColor(Color.grey);
					}
				}
				else
				{
					this.panelGoods.SetActive(false);
					this.panelText.SetActive(true);
					this.panelText.GetComponent<Text>().text = "City wasn't visited yet.".Localize(ELCategory.UGUI);
				}
			}
		}
	}
}
