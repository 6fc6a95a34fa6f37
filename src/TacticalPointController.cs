/// <summary>
/// Ties a tactical point, its view and its context together.
/// </summary>
public class TacticalPointController : BaseController<TacticalPoint, TacticalPointView, TacticalPointContext>
{
}
