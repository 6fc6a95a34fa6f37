/*
 * Pools and hands out slot-item UI views, turns item info rows into text, picks random weapons for
 * the player's level and consumes items. Init must run before pooling works: it creates or empties
 * the static controller list, and Fini destroys every pooled view's GameObject and drops the list.
 * CreateItemView takes a controller from GetItemController, which reuses the first inactive pooled
 * one or else instantiates the prefab and adds it to the pool. Retain later marks the controller
 * inactive and parks it under ItemsPoolHolder. Without a pool list, new views are still created
 * but are not pooled, and Retain destroys them.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ItemHelper
{
	private const string SlotItemPrefabPath = "Database/System/DialogSystem/NewGUI/SlotItem";

	/// <summary>
	/// Holds every controller created while the list exists; a controller's isActive flag tells
	/// whether it is in use or free for reuse.
	/// </summary>
	private static List<ItemUIController> _itemsUIControllerPool;

	/// <summary>
	/// When false, views are always freshly instantiated and Retain destroys them instead of
	/// keeping them.
	/// </summary>
	private static bool allowItemPool = true;

	/// <summary>
	/// Lazily created parent for inactive pooled views; it is recreated after being destroyed,
	/// because Unity's null comparison is true for destroyed objects.
	/// </summary>
	private static GameObject _itemsPoolHolder;

	private static bool _drawDebug = false;

	public static void Init()
	{
		if (_itemsUIControllerPool == null)
		{
			_itemsUIControllerPool = new List<ItemUIController>();
		}
		else
		{
			// Clearing only forgets the controllers; it does not destroy their GameObjects.
			_itemsUIControllerPool.Clear();
		}
	}

	public static void Fini()
	{
		if (_itemsUIControllerPool != null && _itemsUIControllerPool.Count > 0)
		{
			for (var i = _itemsUIControllerPool.Count - 1; i >= 0; i--)
			{
				if (_itemsUIControllerPool[i] != null)
				{
					Object.Destroy(_itemsUIControllerPool[i].gameObject);
				}
			}
		}

		// Setting the list to null makes later requests instantiate unpooled views until Init runs
		// again.
		_itemsUIControllerPool = null;
	}

	public static GameObject ItemsPoolHolder
	{
		get
		{
			if (_itemsPoolHolder == null)
			{
				_itemsPoolHolder = new GameObject("ItemsPoolHolder");
			}

			return _itemsPoolHolder;
		}
	}

	public static ItemUIController CreateItemView(IItemable item, Transform parent, IItemHoldable holder, bool showPriceTag, bool allowToDrag)
	{
		if (_drawDebug)
		{
			Debug.Log("Get item controller for " + item.Name);
		}

		bool isRetainedItem;
		var itemController = GetItemController(out isRetainedItem);
		if (_drawDebug)
		{
			if (isRetainedItem)
			{
				Debug.Log("Return retained item for " + item.Name);
			}
			else
			{
				Debug.Log("Generate new itemController for " + item.Name);
			}
		}

		// Passing false for worldPositionStays keeps the local layout, and the scale is forced to
		// one whatever the view had before.
		itemController.transform.SetParent(parent, false);
		itemController.transform.localScale = Vector3.one;

		itemController.Init(item, holder, showPriceTag, allowToDrag);
		itemController.gameObject.SetActive(true);

		return itemController;
	}

	private static ItemUIController GetItemController(out bool isRetainedItem)
	{
		if (allowItemPool)
		{
			if (_drawDebug)
			{
				Debug.Log("Retained items count: " + _itemsUIControllerPool.Count);
			}

			if (_itemsUIControllerPool == null)
			{
				Debug.LogWarning("ItemHelper is not inited! Call ItemHelper.Init() before do this operation");
			}
			else
			{
				// Returns the first free controller in list order; the flag is set here so that a
				// second call cannot pick the same one.
				for (int i = 0, count = _itemsUIControllerPool.Count; i < count; i++)
				{
					var itemController = _itemsUIControllerPool[i];
					if (itemController.isActive == false)
					{
						isRetainedItem = true;
						itemController.isActive = true;
						itemController.gameObject.SetActive(true);
						return itemController;
					}
				}
			}
		}

		// Reached when pooling is off, when the list is missing, or when every pooled controller
		// is in use.
		var slotItemPrefab = Preloader.LoadGameObject(SlotItemPrefabPath, false);
		var itemInstantiate = Object.Instantiate(slotItemPrefab);
		var controller = itemInstantiate.GetComponent<ItemUIController>();
		controller.isActive = true;
		if (allowItemPool && _itemsUIControllerPool != null)
		{
			_itemsUIControllerPool.Add(controller);
		}
		isRetainedItem = false;
		return controller;
	}

	public static void Retain(ItemUIController itemController)
	{
		if (allowItemPool)
		{
			if (_drawDebug)
			{
				Debug.Log("Retain item " + Game.itemManager.ItemById(itemController.GetItemID()).Name);
			}

			if (_itemsUIControllerPool != null)
			{
				// Only active controllers that belong to this pool are parked, so a controller
				// that was already retained is never parked twice.
				if (itemController != null && itemController.isActive && _itemsUIControllerPool.Contains(itemController))
				{
					itemController.isActive = false;
					itemController.gameObject.SetActive(false);
					itemController.transform.SetParent(ItemsPoolHolder.transform, false);
				}
			}
			else if (itemController != null)
			{
				Object.Destroy(itemController.gameObject);
			}
		}
		else
		{
			if (_drawDebug)
			{
				Debug.Log("Destroy item " + Game.itemManager.ItemById(itemController.GetItemID()).Name);
			}

			if (itemController != null)
			{
				Object.Destroy(itemController.gameObject);
			}
		}
	}

	public static string GetFullDescription(IItemable item, string separator = ": ", string secondSeparator = " ")
	{
		return ItemInfoToString(item.GetItemInfo(), separator, secondSeparator);
	}

	public static string ItemInfoToString(List<ItemInfo> infoList, string separator = ": ", string secondSeparator = " ")
	{
		var sb = new StringBuilder();
		if (infoList != null)
		{
			for (int i = 0, maxCount = infoList.Count; i < maxCount; i++)
			{
				var info = infoList[i];
				switch (info.itemInfoType)
				{
					case ItemInfo.Type.AdvancedWeapon:
						// An empty caption suppresses the whole entry, but the separating newline
						// below is still added.
						if (info.caption != string.Empty)
						{
							sb.Append(info.caption + separator + info.advancedWeaponData.totalValue);
						}
						break;
					case ItemInfo.Type.Comparsion:
						if (info.caption != string.Empty)
						{
							sb.Append(info.caption + separator + info.value + secondSeparator + info.comparationValue);
						}
						break;
					case ItemInfo.Type.EmptyLine:
						sb.Append(System.Environment.NewLine);
						break;
					case ItemInfo.Type.Caption:
						sb.Append(info.caption);
						break;
					// Basic and Button entries both land here as caption, separator, value.
					default:
						sb.Append(info.caption + separator + info.value);
						break;
				}

				// Newlines go between entries and not after the last one; an EmptyLine entry has
				// already written one, so it gets no second. Example: Basic("Damage","10"),
				// EmptyLine, Basic("Weight","2") with the default separators gives "Damage: 10",
				// newline, newline, "Weight: 2".
				if (i + 1 != maxCount && info.itemInfoType != ItemInfo.Type.EmptyLine)
				{
					sb.Append(System.Environment.NewLine);
				}
			}
		}

		return sb.ToString();
	}

	public static string GetFullDescription(ITransaction transaction)
	{
		var textDescription = string.Empty;
		// A subject that is not an IItemable yields an empty string.
		var item = transaction.Subject as IItemable;
		if (item != null)
		{
			var infos = item.GetItemInfo();
			for (int i = 0; i < infos.Count; i++)
			{
				var info = infos[i];
				// Every row, whatever its type, is written as the caption, " - " and the
				// highlighted value, with a newline after it, including after the last row.
				textDescription += info.caption + " - " + info.value.SetColor(UIHelper.ClrHighlight) + System.Environment.NewLine;
			}
		}

		return textDescription;
	}

	public static int GeneratePrimaryWeapon(Person person, EGameLevelOffset levelOffset = default(EGameLevelOffset))
	{
		var level = GetLevel(levelOffset);
		return GenerateItemInternal(EItemType.RangeWeapon, level, person.race);
	}

	public static int GeneratePrimaryWeapon(Character character, EGameLevelOffset levelOffset = default(EGameLevelOffset))
	{
		var level = GetLevel(levelOffset);
		// The character is not used for the lookup; the race is fixed to White.
		return GenerateItemInternal(EItemType.RangeWeapon, level, Person.ERace.White);
	}
		
	public static int GenerateSecondaryWeapon(Person person, EGameLevelOffset levelOffset = default(EGameLevelOffset))
	{
		return -1;
	}

	public static int GenerateSecondaryWeapon(Character character, EGameLevelOffset levelOffset = default(EGameLevelOffset))
	{
		return -1;
	}
		
	private static int GenerateItemInternal(EItemType itemType, EGameLevel level, Person.ERace race)
	{
		// Picks an index into the store items that match the type, level and race, and returns
		// that entry's type id rather than an item instance.
		var storageItems = ItemDataBase.GetStoreItems(itemType, level, race);
		var randomInt = Game.random.Range(0, storageItems.Count);
		return storageItems[randomInt].itemTypeID;
	}

	public static EGameLevel GetLevel(EGameLevelOffset offset)
	{
		var playerLevel = Game.player.Level;
		var offsetInt = (int)offset;
		// Adds the offset to the player's level and clamps the sum into L1..L10, so a sum past L10
		// yields L10 and a sum below L1 yields L1.
		return (EGameLevel)Mathf.Clamp(playerLevel + offsetInt, (int)EGameLevel.L1, (int)EGameLevel.L10);
	}

	public static bool ConsumeItem(IConsumable item)
	{
		if (item != null && item.Holder != null && item.Holder.Interactor != null)
		{
			// The interactor applies the item before the item is removed from its holder.
			item.Holder.Interactor.Consume(item);
			item.Holder.RemoveItem(item, -1, aForce: false);
			return true;
		}

		return false;
	}

	public static bool ConsumeItem(IItemHoldable holder, IConsumable item)
	{
		// Succeeds only when the item is the holder's current item.
		if (holder != null && holder.Interactor != null && item != null && holder.Current == item)
		{
			holder.Interactor.Consume(item);
			holder.RemoveItem(item, -1, aForce: false);
			return true;
		}

		return false;
	}

	public static bool UseItem(IItemable item)
	{
		if (item != null && item.Holder != null && item.Holder.Interactor != null)
		{
			// Items that are not consumable cannot be used here, so they return false.
			var consumable = item as IConsumable;
			if (consumable != null)
			{
				return ConsumeItem(consumable);
			}
		}

		return false;
	}
}
