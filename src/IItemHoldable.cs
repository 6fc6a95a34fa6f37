using System.Collections.Generic;

/// <summary>
/// Something that holds items (by their ids), with its current item and whoever uses them.
/// </summary>
public interface IItemHoldable
{
    IItemInteractor Interactor { get; }
    IItemable Current { get; }
    List<int> Items { get; }
    void AddItem(IItemable item);
    bool RemoveItem(IItemable item, int count, bool aForce);
}
