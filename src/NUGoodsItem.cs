/*
 * Holds the price, quantity, contraband and trend widgets of one goods cell; the price text is a
 * child of the quantity text.
 */
using UnityEngine;
using UnityEngine.UI;

public class NUGoodsItem
{
	public Text txtPrice;

	public Text txtQuantity;

	public Image imgContraband;

	public Image imgTrandSmall;

	public NUGoodsItem(GameObject go)
	{
		this.txtPrice = go.transform.FindChild("txtQuantity/txtPrice").GetComponent<Text>();
		this.txtQuantity = go.transform.FindChild("txtQuantity").GetComponent<Text>();
		this.imgContraband = go.transform.FindChild("imgContraband").GetComponent<Image>();
		this.imgTrandSmall = go.transform.FindChild("imgTrandSmall").GetComponent<Image>();
		this.SetVisible(true);
	}

	public void SetVisible(bool enableShowInfo)
	{
		this.txtPrice.enabled = enableShowInfo;
		this.txtQuantity.enabled = enableShowInfo;
		// The trend icon also needs trading clues to be on.
		this.imgTrandSmall.enabled = (enableShowInfo && Game.economyManager.TradingClues);
	}
}
