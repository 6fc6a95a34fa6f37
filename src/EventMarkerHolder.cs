/// <summary>
/// Holder for EventMarkerContext.
/// </summary>
public class EventMarkerHolder : BaseHolder<EventMarkerContext>
{
}
