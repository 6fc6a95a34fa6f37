using System.Collections.Generic;

/// <summary>
/// A train: its carriages in order. userTrain is the player's.
/// </summary>
public class Train
{
    public static Train userTrain;

    private readonly List<Carriage> _carriages = new List<Carriage>();

    public IEnumerable<Carriage> Carriages
    {
        get { return _carriages; }
    }

    public int Count
    {
        get { return _carriages.Count; }
    }

    /// <summary>
    /// Puts the carriage at that position of the train (Count: at its end).
    /// </summary>
    public void AddCarriageAtPosition(Carriage carriage, int position)
    {
        _carriages.Insert(position, carriage);
    }

    public void RemoveCarriage(Carriage carriage)
    {
        _carriages.Remove(carriage);
    }
}
