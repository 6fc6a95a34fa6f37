/// <summary>
/// The kinds of carriage: a locomotive, the tender that a locomotive carries, and a wagon.
/// </summary>
public enum ECarriageType
{
    Locomotive,
    Tender,
    Wagon
}
