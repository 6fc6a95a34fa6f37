using System.Collections.Generic;

/// <summary>
/// A line of carriages at a station, in order.
/// </summary>
public class CarriageLineProvider : ICallbackProvider
{
    private readonly List<Carriage> _carriages = new List<Carriage>();

    public void AddAtPosition(Carriage carriage, int position)
    {
        _carriages.Insert(position, carriage);
    }
}
