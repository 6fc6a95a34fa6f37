/// <summary>
/// Helps keep the player's carriages where no model of them lives.
/// </summary>
public static class OwnershipHelper
{
    /// <summary>
    /// The data of the carriage, as a depot keeps it.
    /// </summary>
    public static CarriageData CollectDataFromCarriage(Carriage carriage)
    {
        return new CarriageData
        {
            itemTypeID = carriage.BaseTypeID,
            health = carriage.Health,
            modifiersContext = carriage.Modifiers
        };
    }
}
