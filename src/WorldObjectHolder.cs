/// <summary>
/// Holder for WorldObjectContext.
/// </summary>
public class WorldObjectHolder : BaseHolder<WorldObjectContext>
{
}
