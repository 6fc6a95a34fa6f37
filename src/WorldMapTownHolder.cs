/// <summary>
/// Holds a town's description on its station asset.
/// </summary>
public class WorldMapTownHolder : BaseHolder<WorldMapTownContext>
{
}
