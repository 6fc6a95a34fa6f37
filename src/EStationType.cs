/// <summary>
/// The kinds of station.
/// </summary>
public enum EStationType
{
    SmallStation,
    MediumStation,
    BigStation,
    WashingtonStation,
    NPCStation
}
