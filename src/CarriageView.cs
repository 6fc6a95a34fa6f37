using UnityEngine;

/// <summary>
/// The scene view of a carriage on a train.
/// </summary>
public class CarriageView : MonoBehaviour
{
}
