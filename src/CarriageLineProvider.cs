using System.Collections.Generic;

/// <summary>
/// A line of carriages at a station, in order. It shows the current town's depot, its repair
/// line or its parked carriages: what is put on it is kept there too, as the save holds it.
/// </summary>
public class CarriageLineProvider : ICallbackProvider
{
    private readonly List<Carriage> _carriages = new List<Carriage>();
    private readonly bool _inRepair;

    public CarriageLineProvider(bool inRepair)
    {
        _inRepair = inRepair;
    }

    public void AddAtPosition(Carriage carriage, int position)
    {
        _carriages.Insert(position, carriage);
        Game.wmNodeManager.CurrentTown.Depo.AddCarriage(OwnershipHelper.CollectDataFromContainer(carriage), _inRepair);
    }
}
