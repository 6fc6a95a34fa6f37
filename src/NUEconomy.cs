/*
 * Economy table dialog listing every town with its distance from the last visited town and the
 * price and stock of each goods kind, sortable by distance, town name or a goods column.
 * UpdateInfo rebuilds the row data from the town list and re-sorts by the last chosen column;
 * SortColumn orders the list and FillTable writes it into the row widgets. The static selected
 * goods column and buy/sell mode are read by the EconomyContentItem comparers and by
 * NUEconomyItem.Fill, so they must be set before sorting or filling. The table refreshes on show,
 * on game event updates and on language change.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class NUEconomy : NUDialog<NUEconomy>, IEventUpdateable, ILocalized
{
	/// <summary>
	/// Defaults to Distance, so the first fill is sorted nearest first.
	/// </summary>
	private NUEconomy.EColumn _lastSortedColumn;

	public Image buttonSortDistance;

	public Image buttonSortByTownName;

	public Image imgWalter;

	public GameObject headerGoodsGO;

	public GameObject scrollPanelGO;

	public Text headerDistnceText;

	public Text txtShowPrices;

	public Text txtCityProduces;

	public Text txtCityConsumes;

	public Text txtContraband;

	public Button btnPriceBuy;

	public Button btnPriceSell;

	/// <summary>
	/// Highlight objects per column: 0 is distance, 1 is town name, and goods columns start at 2.
	/// </summary>
	public GameObject[] _selectColumn;

	public static int SelectedColumnGoodsIndex
	{
		get;
		private set;
	}

	public static bool ShowPriceBuyInTown
	{
		get;
		private set;
	}

	private bool _isInited;

	private readonly List<NUEconomyItem> _nuEconomyItemList = new List<NUEconomyItem>();

	private readonly List<EconomyContentItem> _economyContentItemList = new List<EconomyContentItem>();

	private void Awake()
	{
		UIManager.instance.SubscribeForUpdate(this);
		LocalizationHelper.RegisterLocalized(this);
	}

	protected override DialogCustomize Customize()
	{
		return new DialogCustomize("Economy".Localize(ELCategory.GameLogic));
	}

	public override void Show(bool show = true)
	{
		if (show)
		{
			// Listeners are replaced rather than added, so repeated Show calls don't stack
			// handlers.
			this.btnPriceBuy.onClick = new Button.ButtonClickedEvent();
			this.btnPriceBuy.onClick.AddListener(new UnityAction(this.OnClickButtonSelectPriceKind));
			this.btnPriceSell.onClick = new Button.ButtonClickedEvent();
			this.btnPriceSell.onClick.AddListener(new UnityAction(this.OnClickButtonSelectPriceKind));
			if (!this._isInited)
			{
				this._isInited = true;
				// On first show this flips the static mode; from its default of false, this
				// selects buy prices.
				this.OnClickButtonSelectPriceKind();
			}
			this.UpdateInfo();
		}
		base.Show(show);
	}

	private void OnClickButtonSelectPriceKind()
	{
		NUEconomy.ShowPriceBuyInTown = !NUEconomy.ShowPriceBuyInTown;
		// Both buttons call this toggle, and the button for the active mode is disabled, so only
		// the other one can switch.
		this.btnPriceBuy.interactable = !NUEconomy.ShowPriceBuyInTown;
		this.btnPriceSell.interactable = NUEconomy.ShowPriceBuyInTown;
		this.UpdateInfo();
	}

	private void FillTable()
	{
		int row = 0;
		int i = 0;
		int count = this._nuEconomyItemList.Count;
		// Row i shows content item i, so there must be at least as many towns as row widgets.
		while (i < count)
		{
			NUEconomyItem nuEconomyItem = this._nuEconomyItemList[i];
			nuEconomyItem.Fill(this._economyContentItemList[i]);
			nuEconomyItem.imgBG.color = ((row++ % 2 != 0) ? UIHelper.GetColor(0, 0, 0, 50) : default(Color));
			i++;
		}
	}

	private void UpdateInfo()
	{
		this.txtShowPrices.text = "Show prices:".Localize(ELCategory.GameLogic);
		this.txtCityProduces.text = "City produces".Localize(ELCategory.GameLogic);
		this.txtCityConsumes.text = "City consumes".Localize(ELCategory.GameLogic);
		this.txtContraband.text = "Contraband goods".Localize(ELCategory.GameLogic);
		this.Caption = "Economy".Localize(ELCategory.GameLogic);
		this.headerDistnceText.text = "Distance".Localize(ELCategory.PhysUnits);
		// Header listeners and row wrappers are built once; rows are found by name from "lineItem
		// (0)" onward until a name is missing.
		if (this._nuEconomyItemList.Count == 0)
		{
			for (int i = 0; i < Economy.GoodsKindQuantity - 1; i++)
			{
				string headerName = "goodsHeader (" + i + ")";
				Button sortButton = this.headerGoodsGO.transform.FindChild(headerName + "/Panel/buttonSortLeft").GetComponent<Button>();
				// Copied per iteration so each listener keeps its own header index; header 0 sorts
				// by column 2.
				int column = i;
				sortButton.onClick.AddListener(delegate
				{
					this.SortColumn(NUEconomy.EColumn.Goods, column + 2);
				});
			}
			int j = 0;
			while (true)
			{
				Transform lineItem = this.scrollPanelGO.transform.FindChild("lineItem (" + j + ")");
				if (lineItem == null)
				{
					break;
				}
				this._nuEconomyItemList.Add(new NUEconomyItem(lineItem.gameObject));
				j++;
			}
		}
		this._economyContentItemList.Clear();
		int lastVisitedTownId = Game.wmNodeManager.LastVisitedTownId;
		List<WorldMapTown> townList = Game.wmNodeManager.TownList;
		foreach (WorldMapTown current in townList)
		{
			float distance = (float)WorldMap.GetDistanceBetweenTownsInMiles(lastVisitedTownId, current.ParentId);
			if (UIHelper.IsMetricSystem)
			{
				// Converts miles to kilometres and then truncates: 10 miles gives 16.09, shown as
				// 16.
				distance *= 1.609344f;
			}
			this._economyContentItemList.Add(new EconomyContentItem(current.Economy, (int)distance));
		}
		// Passing -1 keeps the stored goods column when the last sort was by goods.
		this.SortColumn(this._lastSortedColumn, -1);
	}

	public void SortByDistance()
	{
		this.SortColumn(NUEconomy.EColumn.Distance, -1);
	}

	public void SortByTownName()
	{
		this.SortColumn(NUEconomy.EColumn.TownName, -1);
	}

	private void SortColumn(NUEconomy.EColumn column, int goodsIndex = -1)
	{
		this._lastSortedColumn = column;
		foreach (GameObject highlight in this._selectColumn)
		{
			highlight.SetActive(false);
		}
		switch (this._lastSortedColumn)
		{
		case NUEconomy.EColumn.Distance:
			this._economyContentItemList.Sort(new Comparison<EconomyContentItem>(EconomyContentItem.ComparisonByDistance));
			this._selectColumn[0].SetActive(true);
			break;
		case NUEconomy.EColumn.TownName:
			this._economyContentItemList.Sort(new Comparison<EconomyContentItem>(EconomyContentItem.ComparisonByTownName));
			this._selectColumn[1].SetActive(true);
			break;
		case NUEconomy.EColumn.Goods:
			if (goodsIndex != -1)
			{
				NUEconomy.SelectedColumnGoodsIndex = goodsIndex;
				this._selectColumn[goodsIndex].SetActive(true);
			}
			else
			{
				this._selectColumn[NUEconomy.SelectedColumnGoodsIndex].SetActive(true);
			}
			// Only visited towns are ordered by price; unvisited ones go after them in their
			// previous order.
			List<EconomyContentItem> ordered = new List<EconomyContentItem>();
			List<EconomyContentItem> unvisited = new List<EconomyContentItem>();
			foreach (EconomyContentItem current in this._economyContentItemList)
			{
				if (current.town.IsVisited)
				{
					ordered.Add(current);
				}
				else
				{
					unvisited.Add(current);
				}
			}
			ordered.Sort(new Comparison<EconomyContentItem>(EconomyContentItem.ComparisonByPrice));
			foreach (EconomyContentItem current in unvisited)
			{
				ordered.Add(current);
			}
			this._economyContentItemList.Clear();
			int i = 0;
			int count = ordered.Count;
			while (i < count)
			{
				this._economyContentItemList.Add(ordered[i]);
				i++;
			}
			break;
		}
		this.FillTable();
	}

	public void LocalizationChanged()
	{
		this.UpdateInfo();
	}

	public void OnEventUpdate()
	{
		this.UpdateInfo();
	}

	[UsedImplicitly]
	private void OnDestroy()
	{
		LocalizationHelper.UnregisterLocalized(this);
		if (UIManager.IsAlive)
		{
			UIManager.instance.UnSubscribeForUpdate(this);
		}
	}

	private enum EColumn
	{
		Distance,
		TownName,
		Goods
	}
}
