using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The item types of the game, read once from the item database asset: a list of item assets,
/// each with the holder of its context.
/// </summary>
public class ItemDataBase : MonoBehaviour
{
    private const string DbPath = "Database/Items/ItemDataBase";

    public List<GameObject> items = new List<GameObject>();

    private static ItemDataBase _instance;

    private static ItemDataBase Instance
    {
        get { return _instance ?? (_instance = Preloader.LoadGameObject(DbPath).GetComponent<ItemDataBase>()); }
    }

    /// <summary>
    /// The holder of the item type with that id, or null.
    /// </summary>
    public static THolder GetItem<THolder, TContext>(int id) where THolder : BaseHolder<TContext> where TContext : ItemContext
    {
        foreach (GameObject item in Instance.items)
        {
            THolder holder = item.GetComponent<THolder>();
            if (holder != null && holder.Context.itemTypeID == id)
            {
                return holder;
            }
        }
        return null;
    }

    /// <summary>
    /// The context of the item type with that id, or null.
    /// </summary>
    public static ItemContext GetItemContext(int id)
    {
        return Instance.items.Select(i => i.GetComponent<IItemHolder>().ItemContext).FirstOrDefault(c => c.itemTypeID == id);
    }

    public static ItemContext GetItem(int id)
    {
        return GetItemContext(id);
    }

    /// <summary>
    /// The store's item types of that kind, level and race.
    /// </summary>
    public static List<ItemContext> GetStoreItems(EItemType type, EGameLevel level, Person.ERace race)
    {
        return Instance.items.Select(i => i.GetComponent<IItemHolder>().ItemContext)
            .Where(c => c.isStoreItem && c.itemType == type && c.level == level && c.race == race).ToList();
    }
}
