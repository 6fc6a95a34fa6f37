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

    /// <summary>
    /// The data of the carriage and of the carriage it carries, kept together.
    /// </summary>
    public static CarriageDataContainer CollectDataFromContainer(Carriage carriage)
    {
        var container = new CarriageDataContainer();
        container.carriages.Add(CollectDataFromCarriage(carriage));
        if (carriage.ContainableCarriage != null)
        {
            container.carriages.Add(CollectDataFromCarriage(carriage.ContainableCarriage));
        }
        return container;
    }

    /// <summary>
    /// The player's carriage made again from its data, with its modifier and health.
    /// </summary>
    public static Carriage CreateCarriage(CarriageData data)
    {
        CarriageContext context = ItemDataBase.GetItem<CarriageHolder, CarriageContext>(data.itemTypeID).Context;
        context.itemUID = data.itemTypeID;
        Carriage carriage = Carriage.Factory.Instance.CreateModel(context);
        carriage.IsOwnedByPlayer = true;
        carriage.ApplyModifiers(data);
        carriage.Health = data.health;
        return carriage;
    }
}
