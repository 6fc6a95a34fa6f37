using System;

/// <summary>
/// The item of a kind of goods.
/// </summary>
[Serializable]
public class EconomyItemContext : ItemContext
{
    public EEconomyGoodsType goodsType;
}
