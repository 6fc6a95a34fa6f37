/// <summary>
/// Holder for TacticalPointContext.
/// </summary>
public class TacticalPointContextHolder : BaseHolder<TacticalPointContext>
{
}
