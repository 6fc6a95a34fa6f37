using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A town's market: its goods, one per kind, and the prices the player saw on the last visit.
/// </summary>
[Serializable]
public class Economy
{
    public const int GoodsKindQuantity = 13;

    public List<EconomyGoods> goods = new List<EconomyGoods>();
    public bool HasSubscription;

    /// <summary>
    /// The goods as the player saw them on the last visit, and when.
    /// </summary>
    [NonSerialized]
    public List<EconomyGoods> cachedGoods;
    [NonSerialized]
    public DateTime cachedDate;

    public WorldMapTown Town { get; set; }

    public EconomyGoods this[int kind]
    {
        get { return goods[kind]; }
    }

    /// <summary>
    /// The goods as the player saw them on the last visit, or null when not seen.
    /// </summary>
    public EconomyGoods GetCachedGoods(EEconomyGoodsType type)
    {
        return cachedGoods == null ? null : cachedGoods[(int)type];
    }

    public string SubscriptionToolTipText
    {
        get
        {
            return "Prices of {date}. Subscribe to the town's news to see the prices of today.".Localize(ELCategory.UGUI)
                .Replace("{date}", cachedDate.ToString("yyyy-MM-dd"));
        }
    }

    /// <summary>
    /// A market of its own with the same goods.
    /// </summary>
    public Economy GetCopy()
    {
        return new Economy { goods = goods.Select(g => g.Clone()).ToList(), HasSubscription = HasSubscription };
    }
}
