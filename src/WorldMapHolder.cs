/// <summary>
/// Holds the world map's data.
/// </summary>
public class WorldMapHolder : BaseHolder<WorldMapContext>
{
}
