using UnityEngine;

/// <summary>
/// The scene view of a carriage at a station.
/// </summary>
public class StationCarriageView : MonoBehaviour
{
}
