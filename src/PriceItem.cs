/// <summary>
/// Integer prices, quantity and growth rate for one goods kind.
/// </summary>
public class PriceItem
{
	public int quantity;

	public int priceBuy;

	public int priceSell;

	public float incrementGoodsRatio;
}
