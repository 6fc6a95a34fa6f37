/// <summary>
/// The units that distances are shown in.
/// </summary>
public enum EUnitsSystem
{
    Imperial,
    Metric
}
