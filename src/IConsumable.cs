/// <summary>
/// An item that is used up.
/// </summary>
public interface IConsumable : IItemable
{
}
