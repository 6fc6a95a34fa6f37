using System;

/// <summary>
/// The station customizations of the settings.
/// </summary>
[Serializable]
public class StationCompanyCustomizeFList : FList<StationCompanyCustomize>
{
}
