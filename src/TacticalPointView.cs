using UnityEngine;

/// <summary>
/// The scene view of a tactical point.
/// </summary>
public class TacticalPointView : MonoBehaviour
{
}
