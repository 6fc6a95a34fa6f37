using UnityEngine;

/// <summary>
/// The component of a tactical points library asset: its entries, the URIs of its points.
/// </summary>
public class TacticalPointsLibraryHolder : MonoBehaviour
{
    public MiniGameDatabaseEntry[] entries = new MiniGameDatabaseEntry[0];
}
