/// <summary>
/// The kinds of goods, in the order of the economy's goods; kind 8, coal, has no column in the
/// economy table.
/// </summary>
public enum EEconomyGoodsType
{
    Cotton,
    Food,
    Tobacco,
    Cloth,
    Steel,
    Oil,
    Fur,
    Tools,
    Coal,
    Medicines,
    Alcohol,
    Weapons,
    Jewelry
}
