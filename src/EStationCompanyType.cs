/// <summary>
/// The kinds of company at a station.
/// </summary>
public enum EStationCompanyType
{
    Warehouse,
    Saloon,
    Hotel,
    Bank
}
