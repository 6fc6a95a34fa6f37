/// <summary>
/// The buildings of a town.
/// </summary>
public enum ETownBuilding
{
    Saloon,
    Bank,
    Hospital,
    Sheriff
}
