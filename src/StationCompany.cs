/// <summary>
/// The companies at stations, as the economy settings describe them.
/// </summary>
public static class StationCompany
{
    /// <summary>
    /// The settings' description of a company type, or null.
    /// </summary>
    public static StationCompanyContext GetContext(EStationCompanyType type)
    {
        foreach (StationCompanyContext context in SpecialModifiersEconomy.Context.stationCompanyList)
        {
            if (context.type == type)
            {
                return context;
            }
        }
        return null;
    }
}
