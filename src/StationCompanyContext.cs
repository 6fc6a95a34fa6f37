using System;

/// <summary>
/// A kind of company at a station: its type, name and price.
/// </summary>
[Serializable]
public class StationCompanyContext
{
    public EStationCompanyType type;
    public string name;
    public float price;
}
