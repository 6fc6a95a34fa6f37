/*
 * Holds the economy tuning values edited in the Unity inspector and answers lookups from them.
 * Station type maps to goods capacity, coal capacity or news price multiplier, the economy enum
 * maps to its EconomyType field, and goods type plus level maps to a worth rate. Two lookups cache
 * lazily: each item map entry is resolved through ItemDataBase on first request and then marked
 * preloaded, and the payment map is built once from paymentStatisticList on the first call. Goods
 * capacity also shrinks with the player's difficulty, so Game.player must be set before that
 * method runs.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class SpecialModifiersEconomyContext : BaseSpecialModifiersContext{
    public bool enableRnd = false;

    [Header("Achievements")]
    public EStationCompanyType companyType;
    public List<EStationCompanyType> ownProductionCompanyList;
    public Sprite defaultGatlingIcon;
    public Sprite defaultCannonIcon;

    [Header("AI Traders")]
    public int aiTraderCount;

    public DateTimeUnityEditorSpan aiTraderUpdateTime;
    public DateTimeUnityEditorSpan aiTraderUpdateTimeSpread;

    public List<EEconomyGoodsType> disabledGoodsForModificationList;

    [Header("Banks")]
    public BankOrganizationContext[] bankList;

    [Header("Statistic")]
    public PaymentStatisticContextFList paymentStatisticList;

    [Header("Station company")]
    public StationCompanyContextFList stationCompanyList;
    /// <summary>
    /// Searched in order by GetStationCompanyCustomize, so the first entry with a given station
    /// type wins.
    /// </summary>
    public StationCompanyCustomizeFList stationCustomizeList;


    [Header("Economy types")]
    public EconomyType Small_1;
    public EconomyType Small_2;
    public EconomyType Middle_1;
    public EconomyType Middle_2;
    public EconomyType Middle_3;
    public EconomyType Large_1;
    public EconomyType Large_2;
    public EconomyType Large_3;
    public EconomyType NPC_Civilian;
    public EconomyType NPC_Natives;
    public EconomyType NPC_Bandit;
    public EconomyType NPC_Union;
    public EconomyType NPC_Confederate;

    [Header("Auction")]
    public TimeSpan timeSpanForCompanyNextAuction;

    [Range(0,1)]
    public float defaultPlayerSellPriceModifier = 0.4f;

    [Range(0, 1)]
    public float defaultCharacterMinTradeSkillModifier = 0.9f;

    [Range(0, 0.5f)]
    public float amortizationPenalty = 0.2f;

    [Header("Difficulty")]
    [Range(0, 1)]
    public float incrementRateByDifficulty = 0.5f;

    public int maxCompanyCount = 3;

    [Header("Common")]

    public float defaultGatlingClipCost = 30;
    public float defaultCannonBallCost = 45;
    [Obsolete] public float defaultHealCost = 5;

    [Range(1, 100)]
    public int newsPrice = 5;

    public int newsRelevanceDays = 7;

    [Range(-3, 0)]
    public float showConsumeGoodsQuantityUI = -0.5f;

    [Range(0, 3)]
    public float showProduceGoodsQuantityUI = 0.5f;

    public int aiTraderGoodsCountMinDifficulty = 1;

    public int aiTraderGoodsCountMaxDifficulty = 3;

    public int goodsForBuyMaxDifficulty = 1;

    public int goodsForBuyMinDifficulty = 5;

    public int goodsForSellMaxDifficulty = 1;

    public int goodsForSellMinDifficulty = 5;


    [Header("News")]
    public float subscriptionPricePerMonth = 3;

    [Header("Economy items map")]
    public EconomyItemMapData[] itemMap = new EconomyItemMapData[Economy.GoodsKindQuantity];

    /// <summary>
    /// Multipliers returned by GetSubscribePriceRateByStationType, which gives WashingtonStation
    /// the big-station value.
    /// </summary>
    [Range(1, 2)]
    public float newsPriceSmallStation = 1;
    [Range(1, 2)]
    public float newsPriceMediumStation = 1.2f;
    [Range(1, 2)]
    public float newsPriceBigStation = 1.5f;

    public float minIncrementRateForCreation = 0.2f;

    public float priceRateForProductCompany = 50;
    public float priceRateForServiceCompany = 100;

    public float stationCompanyPriceFoldRate = 100;

    [Range(0, 1)]
    public float maxAgglomerationEffect = 0.5f;

    public float coalMainIncRate = 0.5f;
    /// <summary>
    /// Share of station goods capacity removed at full difficulty in
    /// GetMaxGoodsQuantityByStationType; the clamp there keeps the result from going below zero.
    /// </summary>
    public float maxGoodsQuantityByDifficulty = 0.2f;

    public int maxCoalMainCompanyInGame = 7;

    public int maxGoodsQuantityInMarket = 20;

    [Header("Max goods quantity in station")]

    [Range(0, 200)]
    public int MaxGoodsQuantityNpcStation = 25;

    [Range(0, 200)]
    public int MaxGoodsQuantitySmallStation = 50;
    [Range(0, 200)]
    public int MaxGoodsQuantityMediumStation = 120;
    [Range(0, 200)]
    public int MaxGoodsQuantityBigStation = 200;

    [Header("Max coal quantity in station")]
    [Range(0, 100)]
    public int MaxCoalQuantityNpcStation = 10;
    [Range(0, 100)]
    public int MaxCoalQuantitySmallStation = 20;
    [Range(0, 100)]
    public int MaxCoalQuantityMediumStation = 50;
    [Range(0, 100)]
    public int MaxCoalQuantityBigStation = 100;

    [Header("Discount/Margin by attitude")]
    [Range(0, 0.5f)]
    public float MarginAttitudeVeryBad = 0.3f;
    [Range(0, 0.5f)]
    public float MarginAttitudeBad = 0.15f;
    [Range(-0.5f, 0)]
    public float DiscountAttitudeGood = -0.15f;
    [Range(-0.5f, 0)]
    public float DiscountAttitudeVeryGood = -0.3f;

    [Header("Player economy")]
    [Range(0, 999)]
    public int MaxGoodsQuantityAtPlayer = 999;

    [Header("Invisible hand of the market")]
    [Range(-.90f, 0)]
    public float MaxDiscount = -0.3f;
    [Range(0, 3)]
    public float MaxMargin = 2f;
    [Range(1, 14)]
    public int RndQuantityChangeByDays = 7; // try to change (add/sub goods) every N days
    [Range(1, 20)]
    public int RndQuantityValue = 10; //+- goods this quantity randomly addition

    [Range(-2, 0)]
    public float DiscountByMaxQuantity = -1; //discount when there is max goods quantity in the station
    [Range(0, 3)]
    public float PriceIncrementRatePerDay = 0.05f; //per day

    [Header("Base goods quantity increment")]
    public float QuantityIncrementRatio = 10;

    [Header("Bank")]
    public float BankOpProfitToAttitude = 0.0001f;//money to atitude
    [Tooltip("min money for open deposit")]
    public float BankOpMinDepositMoney = 100;
    public float BankOpMinRestMoneyForPaymentOverdue = 100;
    [Tooltip("min money for take credit")]
    public float BankOpMinCreditMoney = 100;
    [Tooltip("base money for max credit calculation")]
    public float BankOpBaseCreditMoney = 500;
    public float BankOpLevelMoneyBase = 100;
    public int BankOpMinDurationDays = 14;
    public int BankOpMaxDurationDays = 90;
    public float BankOpPercentCreditMinDuration = 0.24f;  //percent for credit (min duration)
    public float BankOpPercentCreditMaxDuration = 0.20f;  //percent for credit (max duration)
    public float BankOpPercentDepositMinDuration = 0.1f; //percent for deposite (min duration)
    public float BankOpPercentDepositMaxDuration = 0.14f; //percent for deposite (max duration)
    public float BankOpPercentEarlyDissolution = 0.01f;   //percent for early dissolution
    [Range(-1,0)]
    public float BankOpCreditAttitudeMinus = -.1f; //attitude penalty for reset credit!
    [Range(-0.3f, 1)]
    public float BankOpDiscountMin = -0.3f;
    [Range(0,0.3f)]
    public float BankOpDiscountMax = 0.3f;

    [Header("Contraband")]
    public float contrabandFeeRate = 2;
    public float minContrabandRate = 0.5f;
    public float townContrabandAttitudeFee = -0.5f;
    public float roadContrabandAttitudeFee = -0.2f;
    public float townWantedBustedAttitudeFee = -0.5f;
    public float roadWantedBustedAttitudeFee = -0.2f;

    [Header("Deal Result")]
    public float DealResultGood = 0.2f;
    public float DealResultBetter = 0.35f;
    public float DealResultTheBest = 0.5f;

    [Header("EconomyGoodsWorth")]
    [Range(0,2)]
    public float worthRateDelta = 0.01f;//some goods on same level, may has a little different influence.
    [Range(0, 2)]
    [Space(10)]
    public float worthRateVeryCheap = 0.5f;//influence(not a direct factor!) to goods'worth
    [Range(0,2)]
    public float worthRateCheap = 0.4f;//influence(not a direct factor!) to goods'worth
    [Range(0, 2)]
    public float worthRateNormal = 0.3f;//influence(not a direct factor!) to goods'worth
    [Range(0, 2)]
    public float worthRateExpensive = 0.2f;//influence(not a direct factor!) to goods'worth
    [Range(0, 2)]
    public float worthRateVeryExpensive = 0.1f;//influence(not a direct factor!) to goods'worth

    [Header("Rnd Economy")]
    [Range(0,1)]
    public float rateMinQuantityInTown = 0.1f;
    [Range(0, 1)]
    public float rateByMaxQuantityInTown = 0.3f;

    public SpecialModifiersEconomyContext(){}

    [Serializable]
    public class GoodsDef{
        [HideInInspector]
        public string name;

        [Multiline]
        public string description;

        public string pieceWord;
        public string piecesWord;

        [Range(0f, 100f)]
        public float basePrice;

        [Range(1f, 200f)]
        public float baseHp;

        [Range(0.1f, 10000f)]//in kg/m^3
        public float density;
        public float explosiveDamage = 20;
        [Range(0, 5)]
        public float flammability;
        [Range(0, 5)]
        public float fragility;
        public bool explosive;

        public Sprite icon;
        public GameObject model;
        public GameObject pileModel;
        public PrefabRef explosionEffect;

        [HideInInspector]
        public string modelUri;
        [HideInInspector]
        public string pileModelUri;
    }

    [Serializable]
    public class EconomyItemMapData{
        public EEconomyGoodsType itemType;
        public ItemSelector selector;
        /// <summary>
        /// Not serialized, so it is filled at runtime by GetEconomyItemContext, and preloaded
        /// records that so the database lookup runs once per entry.
        /// </summary>
        [NonSerialized]
        [HideInInspector]
        public EconomyItemContext economyItemContext;
        [NonSerialized]
        [HideInInspector]
        public bool preloaded = false;
    }

    /// <summary>
    /// An unset selector (itemID -1) logs an error and returns null without setting preloaded, so
    /// the error repeats on every call. Otherwise the context is fetched from ItemDataBase once and
    /// cached on the entry.
    /// </summary>
    public EconomyItemContext GetEconomyItemContext(EEconomyGoodsType type){
        EconomyItemMapData mapData = itemMap[(int)type];

        if (!mapData.preloaded){
            if (mapData.selector.itemID == -1){
                Debug.LogError("Item for " + type + " in item map is not set!");
                return null;
            }

            mapData.economyItemContext = ItemDataBase.GetItem<EconomyItemHolder, EconomyItemContext>(mapData.selector.itemID).Context;

            mapData.preloaded = true;
        }

        return mapData.economyItemContext;
    }

    /// <summary>
    /// Picks the station's capacity, with WashingtonStation sharing the big-station value and any
    /// unlisted type keeping the small-station value, then scales it by difficulty. Example with
    /// defaults: a medium station holds 120, and at Difficulty01 of 1 with
    /// maxGoodsQuantityByDifficulty 0.2 the rate is 0.8, giving 96.
    /// </summary>
    public int GetMaxGoodsQuantityByStationType(EStationType type){
        int maxGoodsQuantity = MaxGoodsQuantitySmallStation;
        switch (type){
            case EStationType.BigStation:
            case EStationType.WashingtonStation:
                maxGoodsQuantity = MaxGoodsQuantityBigStation;
                break;
            case EStationType.MediumStation:
                maxGoodsQuantity = MaxGoodsQuantityMediumStation;
                break;
            case EStationType.SmallStation:
                maxGoodsQuantity = MaxGoodsQuantitySmallStation;
                break;
            case EStationType.NPCStation:
                maxGoodsQuantity = MaxGoodsQuantityNpcStation;
                break;
        }

        // Clamp01 keeps the rate between 0 and 1, and the int cast below truncates toward zero, so
        // 120 × 0.85 = 102 exactly while 50 × 0.83 = 41.5 becomes 41.
        float rate = Mathf.Clamp01(1 - maxGoodsQuantityByDifficulty * Game.player.Difficulty01);
        return (int)(maxGoodsQuantity *rate);
    }

    /// <summary>
    /// Unlike goods capacity, WashingtonStation maps to the medium-station coal value here, and
    /// difficulty does not change the result.
    /// </summary>
    public int GetMaxCoalQuantityByStationType(EStationType type){
        switch (type){
            case EStationType.BigStation:
                return MaxCoalQuantityBigStation;
            case EStationType.MediumStation:
            case EStationType.WashingtonStation:
                return MaxCoalQuantityMediumStation;
            case EStationType.SmallStation:
                return MaxCoalQuantitySmallStation;
            case EStationType.NPCStation:
            default:
                // NPC stations and any unlisted type land here; this branch reads the value
                // through SpecialModifiersEconomy.Context rather than from this instance.
                return SpecialModifiersEconomy.Context.MaxCoalQuantityNpcStation;
        }
    }

    /// <summary>
    /// Large_3 and any value not listed fall through to the default branch.
    /// </summary>
    public EconomyType GetEconomyType(EEconomyType type){
        switch (type){
            case EEconomyType.Small_1:
                return Small_1;
            case EEconomyType.Small_2:
                return Small_2;
            case EEconomyType.Middle_1:
                return Middle_1;
            case EEconomyType.Middle_2:
                return Middle_2;
            case EEconomyType.Middle_3:
                return Middle_3;
            case EEconomyType.Large_1:
                return Large_1;
            case EEconomyType.Large_2:
                return Large_2;
            case EEconomyType.NPC_Civilian:
                return NPC_Civilian;
            case EEconomyType.NPC_Natives:
                return NPC_Natives;
            case EEconomyType.NPC_Bandit:
                return NPC_Bandit;
            case EEconomyType.NPC_Union:
                return NPC_Union;
            case EEconomyType.NPC_Confederate:
                return NPC_Confederate;
            case EEconomyType.Large_3:
            default:
                return Large_3;
        }
    }

    /// <summary>
    /// Returns the first entry whose stationType matches. If none matches, it logs an error and
    /// falls back to StationCompanyCustomize.GetDefault() instead of returning null.
    /// </summary>
    public StationCompanyCustomize GetStationCompanyCustomize(EStationType stationType){

        foreach (var sc in stationCustomizeList){
            if (sc.stationType == stationType)
                return sc;
        }

        Debug.LogError("Can't find StationCompanyCustomize for " + stationType);

        return StationCompanyCustomize.GetDefault();
    }

    /// <summary>
    /// Built only on the first GetPaymentContext call and never rebuilt, so changes to
    /// paymentStatisticList after that call are not seen.
    /// </summary>
    private Dictionary<EPayment, PaymentStatisticContext> _paymentStatisticMap;

    public PaymentStatisticContext GetPaymentContext(EPayment type){
        if (_paymentStatisticMap == null){
            _paymentStatisticMap = new Dictionary<EPayment, PaymentStatisticContext>();

            foreach (var context in paymentStatisticList){
                // Skipping repeats keeps the first entry for each type and avoids the exception
                // that Dictionary.Add throws on a duplicate key.
                if (_paymentStatisticMap.ContainsKey(context.type))
                { 
                    continue;
                }
                
                _paymentStatisticMap.Add(context.type, context);
            }
        }
        
        // A type with no entry in the list yields null.
        return _paymentStatisticMap.ContainsKey(type) ? _paymentStatisticMap[type] : null;
    }

    /// <summary>
    /// WashingtonStation is priced like a big station, while small, NPC and any other type share
    /// the small-station multiplier. With defaults, a medium station returns 1.2.
    /// </summary>
    public float GetSubscribePriceRateByStationType(EStationType type){
        switch (type){
            case EStationType.BigStation:
            case EStationType.WashingtonStation:
                return newsPriceBigStation;
            case EStationType.MediumStation:
                return newsPriceMediumStation;
            case EStationType.SmallStation:
            default:
                return newsPriceSmallStation;
        }
    }

    /// <summary>
    /// The goods tier sets the base rate, and worthRateDelta is added per level. Example with
    /// defaults: Steel at level 3 gives 0.4 + 0.01 × 3 = 0.43. An unlisted type logs an error and
    /// keeps a base of 0, so the result is just worthRateDelta × level.
    /// </summary>
    public float GetGoodsWorthRate(EEconomyGoodsType type, int level){
        float rate = 0;

        switch (type){
                //very cheap
                case EEconomyGoodsType.Cotton:
                case EEconomyGoodsType.Food:
                case EEconomyGoodsType.Tobacco:
                case EEconomyGoodsType.Coal:
                case EEconomyGoodsType.Cloth:
                    rate = worthRateVeryCheap;
                break;
                //cheap
                    case EEconomyGoodsType.Steel:
                    case EEconomyGoodsType.Oil:
                    case EEconomyGoodsType.Fur:
                    rate = worthRateCheap;
                break;
                //normal
                    case EEconomyGoodsType.Tools:
                    case EEconomyGoodsType.Medicines:
                    rate = worthRateNormal;
                break;
                //expensive
                    case EEconomyGoodsType.Alcohol:
                    case EEconomyGoodsType.Weapons:
                    rate = worthRateExpensive;
                break;
                //very expensive
                    case EEconomyGoodsType.Jewelry:
                    rate = worthRateVeryExpensive;
                break;
                default:
                    Debug.LogError("Unknown goods type");
                break;
        }

        return rate + worthRateDelta * level;
    }
}
