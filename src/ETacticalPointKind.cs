/// <summary>
/// The kinds of tactical points; Count, the last, is their number.
/// </summary>
public enum ETacticalPointKind
{
    None,
    Shelter,
    Turret,
    Hospital,
    Shed,
    ShootingPoint,
    Forge,
    BoostPoint,
    Count
}
