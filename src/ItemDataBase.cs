using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The items of the game, read once from the item database asset: a list of item assets, each
/// with the holder of its context.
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
    /// The holder of the item with that id, or null.
    /// </summary>
    public static THolder GetItem<THolder, TContext>(int id) where THolder : BaseHolder<TContext> where TContext : ItemContext
    {
        foreach (GameObject item in Instance.items)
        {
            THolder holder = item.GetComponent<THolder>();
            if (holder != null && holder.Context.itemID == id)
            {
                return holder;
            }
        }
        return null;
    }
}
