using System;

/// <summary>
/// One kind of goods in a town: the stock, the price the player buys at (the town buys back for
/// less), how fast the stock grows or shrinks, and whether it is contraband there.
/// </summary>
[Serializable]
public class EconomyGoods
{
    public EEconomyGoodsType type;
    public int quantity;
    public float price;
    public float incrementRate;
    public bool isContraband;

    public int Quantity
    {
        get { return quantity; }
    }

    public float BuyPrice
    {
        get { return price; }
    }

    public float SellPrice
    {
        get { return price * (1 - SpecialModifiersEconomy.Context.defaultPlayerSellPriceModifier); }
    }

    /// <summary>
    /// The town neither produces nor consumes these goods enough to show a trend.
    /// </summary>
    public bool IsMinorUsing
    {
        get
        {
            SpecialModifiersEconomyContext context = SpecialModifiersEconomy.Context;
            return incrementRate > context.showConsumeGoodsQuantityUI && incrementRate < context.showProduceGoodsQuantityUI;
        }
    }

    /// <summary>
    /// The goods and their quantity as the player reads them, e.g. "Cotton x 5".
    /// </summary>
    public static string Localized(EEconomyGoodsType type, int quantity)
    {
        return type.ToString().Localize(ELCategory.Name) + " x " + quantity;
    }

    public EconomyGoods Clone()
    {
        return (EconomyGoods)MemberwiseClone();
    }
}
