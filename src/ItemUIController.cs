using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The view of an item in a slot: its name, its count, and its price tag when asked for.
/// </summary>
public class ItemUIController : MonoBehaviour
{
    public Text itemName;
    public Text count;
    public GameObject priceTag;
    public Text price;

    /// <summary>
    /// Whether the view is in use (a pooled view that is not may be taken again).
    /// </summary>
    public bool isActive;

    private IItemable _item;

    public IItemHoldable Holder { get; private set; }
    public bool AllowToDrag { get; private set; }

    public void Init(IItemable item, IItemHoldable holder, bool showPriceTag, bool allowToDrag)
    {
        _item = item;
        Holder = holder;
        AllowToDrag = allowToDrag;
        itemName.text = item.Name.Localize(ELCategory.Name);
        count.text = item.Count > 1 ? item.Count.ToString() : string.Empty;
        priceTag.SetActive(showPriceTag);
        price.text = UIHelper.MoneyToString(((Item)item).Context.price * item.Count, true);
    }

    public int GetItemID()
    {
        return ((Item)_item).id;
    }
}
