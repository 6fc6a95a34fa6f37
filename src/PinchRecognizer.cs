using UnityEngine;

/// <summary>
/// The pinch zoom gesture of the main camera; it is switched off while a dialog is open.
/// </summary>
public class PinchRecognizer : MonoBehaviour
{
}
