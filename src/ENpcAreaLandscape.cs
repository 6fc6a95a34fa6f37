/// <summary>
/// The landscape of a world-map NPC area.
/// </summary>
public enum ENpcAreaLandscape
{
    Prairie,
    Forest,
    Mountains
}
