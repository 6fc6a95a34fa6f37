/// <summary>
/// Where a carriage given to the player is put: on the player's train, on the repair line of a
/// town's depot, or on the market of a town.
/// </summary>
public enum ECarriageLocation
{
    OnTrain,
    Depot_Repair_Line,
    Market
}
