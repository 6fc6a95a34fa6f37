/// <summary>
/// The districts of a town, where persons are placed.
/// </summary>
public enum ETownDistrict
{
    Station,
    Market,
    Street
}
