using UnityEngine;

/// <summary>
/// The scene view of a carriage slider.
/// </summary>
public class CarriageSliderView : MonoBehaviour
{
}
