/// <summary>
/// An item of several pieces, from which some can be taken as an item of their own.
/// </summary>
public interface IStackable : IItemable
{
    IItemable Pop(int count);
}
