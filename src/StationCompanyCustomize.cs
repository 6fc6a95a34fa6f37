using System;

/// <summary>
/// How many companies a station of a type holds.
/// </summary>
[Serializable]
public class StationCompanyCustomize
{
    public EStationType stationType;
    public int maxCompanyCount = 1;

    /// <summary>
    /// The customization of a station type that the settings don't list.
    /// </summary>
    public static StationCompanyCustomize GetDefault()
    {
        return new StationCompanyCustomize { stationType = EStationType.SmallStation };
    }
}
