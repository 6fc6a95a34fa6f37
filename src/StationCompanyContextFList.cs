using System;

/// <summary>
/// The kinds of company at stations.
/// </summary>
[Serializable]
public class StationCompanyContextFList : FList<StationCompanyContext>
{
}
