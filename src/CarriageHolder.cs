/// <summary>
/// Holds a carriage's item type.
/// </summary>
public class CarriageHolder : ItemHolder<CarriageContext>
{
}
