using UnityEngine;

/// <summary>
/// The component of a landscape asset that holds its context.
/// </summary>
public class LandscapeTypeHolder : MonoBehaviour
{
    public LandscapeTypeContext context;
}
