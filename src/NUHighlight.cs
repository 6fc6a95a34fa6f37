using UnityEngine;

/// <summary>
/// The highlight of a UI object: it shows while enabled.
/// </summary>
public class NUHighlight : MonoBehaviour
{
}
