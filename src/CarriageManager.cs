/*
 * Keeps carriages in the order they were added; Remove drops the first matching entry, and
 * Entities hands out the live list rather than a copy.
 */
using System.Collections.Generic;

/// <summary>
/// Keeps the carriages of the game (Singleton&lt;CarriageManager&gt;.instance).
/// </summary>
public class CarriageManager
{
    private readonly List<Carriage> _carriages = new List<Carriage>();

    public void Add(Carriage carriage)
    {
        _carriages.Add(carriage);
    }

    public void Remove(Carriage carriage)
    {
        _carriages.Remove(carriage);
    }

    public IEnumerable<Carriage> Entities()
    {
        return _carriages;
    }
}
