/// <summary>
/// Holder for TransportContext.
/// </summary>
public class TransportHolder : BaseHolder<TransportContext>
{
}
