/*
 * Keeps the scene's event markers in a list that Add appends to, duplicates included, and exposes
 * them through the static instance, which Awake sets and OnDestroy clears.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene singleton that keeps the world's event markers.
/// </summary>
public class EventMarkerManager : MonoBehaviour
{
    public static EventMarkerManager instance;

    private readonly List<EventMarker> _eventMarkers = new List<EventMarker>();

    public List<EventMarker> EventMarkers
    {
        get { return _eventMarkers; }
    }

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        // From here on, callers of instance get null.
        instance = null;
    }

    public void Add(EventMarker eventMarker)
    {
        _eventMarkers.Add(eventMarker);
    }
}
