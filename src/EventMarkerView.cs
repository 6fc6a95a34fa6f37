using UnityEngine;

/// <summary>
/// The scene view of an event marker; its holder is on the same object.
/// </summary>
public class EventMarkerView : MonoBehaviour
{
    public EventMarkerHolder EventMarkerHolder
    {
        get { return GetComponent<EventMarkerHolder>(); }
    }
}
