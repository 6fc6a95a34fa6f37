using System.Collections.Generic;

/// <summary>
/// An item: its name, holder, count and type, and the lines that describe it.
/// </summary>
public interface IItemable
{
    string Name { get; }
    IItemHoldable Holder { get; set; }
    int Count { get; }
    int BaseTypeID { get; }
    List<ItemInfo> GetItemInfo();
}
