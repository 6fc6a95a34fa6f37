/// <summary>
/// Whoever uses the items of a holder: it consumes consumables.
/// </summary>
public interface IItemInteractor
{
    void Consume(IConsumable item);
}
