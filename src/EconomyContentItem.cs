/// <summary>
/// Captures one town's distance, localized name and a per-goods price table, so the economy list
/// can sort rows without re-reading live goods. The static comparers read that table using the
/// dialog's selected goods column and buy/sell mode.
/// </summary>
public class EconomyContentItem
{
	public int distance;

	public Economy economy;

	public string TownName
	{
		get;
		private set;
	}

	public WorldMapTown town;

	public PriceItem[] priceItemArray = new PriceItem[Economy.GoodsKindQuantity];

	public EconomyContentItem(Economy economy, int distance)
	{
		this.distance = distance;
		this.economy = economy;
		this.town = economy.Town;
		this.TownName = this.town.Name.Localize(ELCategory.Name);
		for (int i = 0; i < Economy.GoodsKindQuantity; i++)
		{
			EconomyGoods economyGoods = economy[i];
			PriceItem priceItem = new PriceItem();
			priceItem.quantity = economyGoods.Quantity;
			// Prices are truncated to int here, so 12.9 becomes 12; prices that differ only in the
			// fraction then compare equal and fall back to quantity.
			priceItem.priceBuy = (int)economyGoods.BuyPrice;
			priceItem.priceSell = (int)economyGoods.SellPrice;
			priceItem.incrementGoodsRatio = economyGoods.incrementRate;
			this.priceItemArray[i] = priceItem;
		}
	}

	public static int ComparisonByPrice(EconomyContentItem itemA, EconomyContentItem itemB)
	{
		// Header columns 0 and 1 are distance and town name, so goods start at column 2. An index
		// above 7 is moved up by one, e.g. column 10 gives 8 and then reads slot 9.
		int selectedColumnGoodsIndex = NUEconomy.SelectedColumnGoodsIndex - 2;
		if (selectedColumnGoodsIndex > 7)
		{
			selectedColumnGoodsIndex++;
		}
		PriceItem priceA = itemA.priceItemArray[selectedColumnGoodsIndex];
		PriceItem priceB = itemB.priceItemArray[selectedColumnGoodsIndex];
		// Buy mode puts the lowest buy price first and sell mode the highest sell price first. On
		// equal prices the larger quantity comes first, then the ordinal town name.
		if (NUEconomy.ShowPriceBuyInTown)
		{
			if (priceA.priceBuy == priceB.priceBuy)
			{
				if (priceA.quantity == priceB.quantity)
				{
					return string.CompareOrdinal(itemA.TownName, itemB.TownName);
				}
				return (priceA.quantity <= priceB.quantity) ? 1 : -1;
			}
			else
			{
				if (priceA.priceBuy >= priceB.priceBuy)
				{
					return 1;
				}
				return -1;
			}
		}
		else if (priceA.priceSell == priceB.priceSell)
		{
			if (priceA.quantity == priceB.quantity)
			{
				return string.CompareOrdinal(itemA.TownName, itemB.TownName);
			}
			return (priceA.quantity <= priceB.quantity) ? 1 : -1;
		}
		else
		{
			if (priceA.priceSell <= priceB.priceSell)
			{
				return 1;
			}
			return -1;
		}
	}

	public static int ComparisonByGoodsIncrementRatio(EconomyContentItem itemA, EconomyContentItem itemB)
	{
		// Unlike ComparisonByPrice, the index is not shifted past 7. Equal ratios fall back to the
		// town name; buy mode orders ratios high to low, sell mode low to high.
		int selectedColumnGoodsIndex = NUEconomy.SelectedColumnGoodsIndex - 2;
		PriceItem priceA = itemA.priceItemArray[selectedColumnGoodsIndex];
		PriceItem priceB = itemB.priceItemArray[selectedColumnGoodsIndex];
		if (MathHelper.AreFloatsEqual(priceA.incrementGoodsRatio, priceB.incrementGoodsRatio))
		{
			return string.CompareOrdinal(itemA.TownName, itemB.TownName);
		}
		if (NUEconomy.ShowPriceBuyInTown)
		{
			return (priceA.incrementGoodsRatio <= priceB.incrementGoodsRatio) ? 1 : -1;
		}
		return (priceA.incrementGoodsRatio >= priceB.incrementGoodsRatio) ? 1 : -1;
	}

	public static int ComparisonByDistance(EconomyContentItem itemA, EconomyContentItem itemB)
	{
		// Nearest comes first; equal distances return 0 with no name tie-break, so List.Sort may
		// leave them in any order.
		if (itemA.distance == itemB.distance)
		{
			return 0;
		}
		return (itemA.distance <= itemB.distance) ? -1 : 1;
	}

	public static int ComparisonByTownName(EconomyContentItem itemA, EconomyContentItem itemB)
	{
		return string.CompareOrdinal(itemA.TownName, itemB.TownName);
	}
}
