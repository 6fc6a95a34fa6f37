using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A train: its carriages in order. userTrain is the player's.
/// </summary>
public class Train
{
    public static Train userTrain;

    private readonly List<Carriage> _carriages = new List<Carriage>();

    /// <summary>
    /// The player's train in a save: the data of each carriage, with the carriage it carries.
    /// </summary>
    [Serializable]
    public class Data
    {
        public List<CarriageDataContainer> carriages = new List<CarriageDataContainer>();
    }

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

    public static Data GetInitData()
    {
        return new Data();
    }

    /// <summary>
    /// The player's carriages of the data are made again, on this train and in the game's
    /// carriages.
    /// </summary>
    public void Load(Data data)
    {
        foreach (CarriageDataContainer container in data.carriages)
        {
            Carriage carriage = OwnershipHelper.CreateCarriage(container.carriages[0]);
            if (container.carriages.Count > 1)
            {
                carriage.ContainableCarriage = OwnershipHelper.CreateCarriage(container.carriages[1]);
            }
            Singleton<CarriageManager>.instance.Add(carriage);
            AddCarriageAtPosition(carriage, Count);
        }
    }

    public Data GetSaveData()
    {
        return new Data { carriages = _carriages.Select(OwnershipHelper.CollectDataFromContainer).ToList() };
    }
}
