/// <summary>
/// The carriage lines of the station (Singleton&lt;StationCarriageManager&gt;.instance): the
/// player's own carriages at the depot, and the market's.
/// </summary>
public class StationCarriageManager
{
    private readonly ICallbackProvider _ownershipProvider = new CarriageLineProvider(true);
    private readonly ICallbackProvider _marketProvider = new CarriageLineProvider(false);

    public ICallbackProvider OwnershipProvider
    {
        get { return _ownershipProvider; }
    }

    public ICallbackProvider MarketProvider
    {
        get { return _marketProvider; }
    }
}
