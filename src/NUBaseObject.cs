using UnityEngine;

/// <summary>
/// The base of the UI's objects: shown or hidden.
/// </summary>
public class NUBaseObject : MonoBehaviour
{
    public virtual void Show(bool showState = true)
    {
        gameObject.SetActive(showState);
    }
}
