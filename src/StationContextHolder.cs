/// <summary>
/// Closes the generic BaseHolder over StationContext and adds no members.
/// </summary>
public class StationContextHolder : BaseHolder<StationContext>
{ }
